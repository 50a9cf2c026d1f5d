SELECT
    tbRotas.inCodigo,
    tbRotas.teDescricao
FROM tbRotas
WHERE tbRotas.inCodigo > 0
ORDER BY tbRotas.teDescricao
