SELECT
    tbIva.byCodigo,
    tbIva.nuTaxa,
    tbIva.teDescricao,
    @paginado
FROM tbIva
WHERE tbIva.byCodigo > 0
    @nuTaxa
    @teDescricao
