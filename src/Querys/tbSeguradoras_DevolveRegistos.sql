SELECT
    tbSeguradoras.inCodigo,
    tbSeguradoras.teDescricao,
    @paginado
FROM tbSeguradoras
WHERE tbSeguradoras.inCodigo > 0
    @inCodigo
    @teDescricao
