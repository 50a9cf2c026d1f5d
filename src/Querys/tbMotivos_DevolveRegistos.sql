SELECT
    tbMotivos.inCodigo,
    tbMotivos.teDescricao
FROM tbMotivos
WHERE tbMotivos.inCodigo > 0
    @inCodigo
    @teDescricao
ORDER BY tbMotivos.inCodigo
