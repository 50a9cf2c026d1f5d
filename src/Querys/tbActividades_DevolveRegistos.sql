SELECT
    @paginado,
    tbActividades.inCodigo,
    tbActividades.teDescricao
FROM tbActividades
WHERE 1=1
    @inCodigo
    @teDescricao
ORDER BY tbActividades.inCodigo
