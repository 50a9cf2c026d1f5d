SELECT
    tbPneus_Marcas.inCodigo,
    tbPneus_Marcas.teDescricao,
    @paginado
FROM tbPneus_Marcas
WHERE tbPneus_Marcas.inCodigo > 0
    @inCodigo
    @teDescricao
ORDER BY tbPneus_Marcas.teDescricao
