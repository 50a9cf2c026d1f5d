SELECT tbConRubricas.*
FROM tbConRubricas
WHERE tbConRubricas.inCodigo > 0 @inCodigo
ORDER BY tbConRubricas.inCodigo
