SELECT
    tbCatalogos.inCodigo,
    tbCatalogos.teReferencia1,
    tbCatalogos.teReferencia2,
    tbCatalogos.teReferencia3,
    tbCatalogos.teReferencia4,
    tbCatalogos.teReferencia5,
    tbCatalogos.teDescricao
FROM tbCatalogos
WHERE 1=1
    @inCodigo
    @teReferencia1
    @teReferencia2
    @teReferencia3
    @teReferencia4
    @teReferencia5
ORDER BY tbCatalogos.inCodigo
