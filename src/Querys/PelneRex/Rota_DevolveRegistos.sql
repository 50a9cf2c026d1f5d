SELECT
    tbRotas.inCodigo,
    ISNULL(tbRotas.teDescricao, '') teDescricao,
    ISNULL(tbRotas.teFilial, '') teFilial
FROM tbRotas
WHERE 1 = 1 @inCodigo @teFilial
ORDER BY tbRotas.inCodigo
