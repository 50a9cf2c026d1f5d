SELECT
    tbWebViaturas_Modelos.inCodigo,
    ISNULL(tbWebViaturas_Modelos.teDescricao, '') teDescricao,
    ISNULL(tbWebViaturas_Modelos.inMarca, 0) inMarca,
    ISNULL(tbWebViaturas_Modelos.teCodigo_TORNEVAN, '') teCodigo_TORNEVAN,
    ISNULL(tbWebViaturas_Modelos.teCatalogo, '') teCatalogo,
    ISNULL(tbWebViaturas_Modelos.teCilindrada, '') teCilindrada,
    ISNULL(tbWebViaturas_Modelos.moValor_Estimado, 0) moValor_Estimado
FROM tbWebViaturas_Modelos
WHERE 1=1 @inCodigo @teDescricao @inMarca
ORDER BY tbWebViaturas_Modelos.teDescricao
