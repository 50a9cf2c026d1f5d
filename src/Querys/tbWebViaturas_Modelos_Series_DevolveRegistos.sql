SELECT
    tbWebViaturas_Modelos_Series.inCodigo,
    ISNULL(tbWebViaturas_Modelos_Series.inMarca, 0) inMarca,
    ISNULL(tbWebViaturas_Modelos_Series.inModelo, 0) inModelo,
    ISNULL(tbWebViaturas_Modelos_Series.teDescricao, '') teDescricao,
    ISNULL(tbWebViaturas_Modelos_Series.moValor_Estimado, 0) moValor_Estimado,
    ISNULL(tbWebViaturas_Modelos_Series.teCilindrada, '') teCilindrada
FROM tbWebViaturas_Modelos_Series
WHERE 1=1 @inCodigo @inMarca @inModelo @teDescricao
ORDER BY tbWebViaturas_Modelos_Series.teDescricao
