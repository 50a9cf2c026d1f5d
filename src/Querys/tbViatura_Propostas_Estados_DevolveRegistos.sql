SELECT tbViatura_Propostas_Estados.*
FROM tbViatura_Propostas_Estados
WHERE 1 = 1 @inCodigo @loInterno
ORDER BY tbViatura_Propostas_Estados.inCodigo
