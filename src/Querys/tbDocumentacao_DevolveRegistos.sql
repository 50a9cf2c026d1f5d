SELECT inCodigo, teChave, teDescricao, teCaminho
FROM tbDocumentacao
WHERE inCodigo > 0 @inCodigo @teChave
ORDER BY inCodigo
