SELECT
    tbIva.inCodigo,
    tbIva.nuTaxa,
    tbIva.teDescricao,
    @paginado
FROM tbIva
WHERE tbIva.inCodigo > 0
    @nuTaxa
    @teDescricao
