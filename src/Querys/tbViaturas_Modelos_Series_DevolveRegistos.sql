SELECT
    tbViaturas_Modelos_Series.inCodigo,
    ISNULL(tbViaturas_Modelos_Series.inMarca, 0) inMarca,
    ISNULL(tbViaturas_Modelos_Series.inModelo, 0) inModelo,
    ISNULL(tbViaturas_Modelos_Series.teDescricao, '') teDescricao,
    ISNULL(tbViaturas_Modelos_Series.moValor_Estimado, 0) moValor_Estimado,
    ISNULL(tbViaturas_Modelos_Series.teCilindrada, '') teCilindrada
FROM tbViaturas_Modelos_Series
WHERE 1=1 @inCodigo @inMarca @inModelo @teDescricao
ORDER BY tbViaturas_Modelos_Series.teDescricao
