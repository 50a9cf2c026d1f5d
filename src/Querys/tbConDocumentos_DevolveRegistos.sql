SELECT tbConDocumentos.teCodigo, tbConDocumentos.byNumero, tbConDocumentos.inNumerador
FROM tbConDocumentos
WHERE 1 = 1 @teCodigo @byNumero
ORDER BY tbConDocumentos.teCodigo, tbConDocumentos.byNumero
