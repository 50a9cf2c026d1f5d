SELECT
    tbGavetas.inCodigo,
    tbGavetas.teDescricao,
    tbGavetas.inFilial
FROM tbGavetas
WHERE tbGavetas.inCodigo > 0
    @inCodigo
    @teDescricao
    @inFilial
ORDER BY tbGavetas.inCodigo
