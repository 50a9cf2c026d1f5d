SELECT
    @paginado,
    tbViaturas_Modelos.inCodigo,
    ISNULL(tbViaturas_Modelos.teDescricao, '') teDescricao,
    ISNULL(tbViaturas_Modelos.inMarca, 0) inMarca,
    ISNULL(tbViaturas_Modelos.teCodigo_TORNEVAN, '') teCodigo_TORNEVAN,
    ISNULL(tbViaturas_Modelos.teCatalogo, '') teCatalogo,
    ISNULL(tbViaturas_Modelos.teCilindrada, '') teCilindrada,
    ISNULL(tbViaturas_Modelos.moValor_Estimado, 0) moValor_Estimado
FROM tbViaturas_Modelos
WHERE 1=1 @inCodigo @teDescricao @inMarca
ORDER BY tbViaturas_Modelos.teDescricao
