SELECT
    @paginado,
    tbViaturas_Marcas.inCodigo,
    ISNULL(tbViaturas_Marcas.teDescricao, '') teDescricao,
    ISNULL(tbViaturas_Marcas.teCodigo_TORNEVAN, '') teCodigo_TORNEVAN,
    ISNULL(tbViaturas_Marcas.teCatalogo, '') teCatalogo
FROM tbViaturas_Marcas
WHERE 1=1 @inCodigo @teDescricao
ORDER BY tbViaturas_Marcas.teDescricao
