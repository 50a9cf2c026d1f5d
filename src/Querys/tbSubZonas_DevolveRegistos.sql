SELECT
    tbSubZonas.byCodigo,
    tbSubZonas.teDescricao,
    tbSubZonas.byZona,
    @paginado
FROM tbSubZonas
WHERE tbSubZonas.byCodigo > 0
    @byCodigo
    @teDescricao
    @byZona
