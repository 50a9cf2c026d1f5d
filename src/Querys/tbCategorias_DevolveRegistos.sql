SELECT
    @paginado,
    tbCategorias.teCodigo,
    tbCategorias.teDescricao
FROM tbCategorias
WHERE 1=1
    @teCodigo
    @teDescricao
