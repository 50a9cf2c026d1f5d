SELECT
    @paginado,
    tbWebViaturas_Combustivel.inCodigo,
    ISNULL(tbWebViaturas_Combustivel.teMatricula, '') teMatricula,
    ISNULL(tbWebViaturas_Combustivel.byOperador, 0) byOperador,
    ISNULL(tbWebViaturas_Combustivel.teLocal, '') teLocal,
    ISNULL(tbWebViaturas_Combustivel.moLitros, 0) moLitros,
    ISNULL(tbWebViaturas_Combustivel.moPreco_Litro, 0) moPreco_Litro,
    ISNULL(tbWebViaturas_Combustivel.dhData, '1980-01-01') dhData
FROM tbWebViaturas_Combustivel
WHERE 1=1 @inCodigo @teMatricula @byOperador @datas

