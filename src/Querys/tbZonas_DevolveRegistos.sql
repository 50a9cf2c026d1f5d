SELECT
    @paginado,
    tbZonas.byCodigo,
    ISNULL(tbZonas.teDescricao, '') teDescricao
FROM tbZonas
WHERE 1=1 @byCodigo @teDescricao

