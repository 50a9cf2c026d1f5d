SELECT
    tbCatalogacao.inCatalogo,
    tbCatalogacao.inArtigo,
    ISNULL(tbCatalogos.teReferencia1, '') teReferencia1,
    ISNULL(tbCatalogos.teReferencia2, '') teReferencia2,
    ISNULL(tbCatalogos.teReferencia3, '') teReferencia3,
    ISNULL(tbCatalogos.teReferencia4, '') teReferencia4,
    ISNULL(tbCatalogos.teReferencia5, '') teReferencia5
FROM tbCatalogacao
    LEFT JOIN tbCatalogos ON tbCatalogos.inCodigo = tbCatalogacao.inCatalogo
WHERE 1=1
    @inCatalogo
    @inArtigo
ORDER BY tbCatalogacao.inCatalogo, tbCatalogacao.inArtigo
