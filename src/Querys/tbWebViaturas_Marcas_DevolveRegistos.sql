SELECT
    tbWebViaturas_Marcas.inCodigo,
    ISNULL(tbWebViaturas_Marcas.teDescricao, '') teDescricao,
    ISNULL(tbWebViaturas_Marcas.teCodigo_TORNEVAN, '') teCodigo_TORNEVAN,
    ISNULL(tbWebViaturas_Marcas.teCatalogo, '') teCatalogo,
    ISNULL(tbWebViaturas_Marcas.loAlterado, 0) loAlterado
FROM tbWebViaturas_Marcas
WHERE 1=1 @inCodigo @teDescricao
ORDER BY tbWebViaturas_Marcas.teDescricao
