SELECT
    tbSubFamilias.inCodigo,
    tbSubFamilias.teDescricao,
    tbSubFamilias.inFamilia,
    tbSubFamilias.inOrdem,
    @paginado
FROM tbSubFamilias
WHERE tbSubFamilias.inCodigo > 0
    @inCodigo
    @teDescricao
    @inFamilia
