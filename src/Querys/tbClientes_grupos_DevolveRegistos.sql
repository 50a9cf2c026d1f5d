SELECT
    @paginado,
    tbClientes_Grupos.inCodigo,
    tbClientes_Grupos.teDescricao
FROM tbClientes_Grupos
WHERE 1=1
    @inCodigo
    @teDescricao
ORDER BY tbClientes_Grupos.inCodigo
