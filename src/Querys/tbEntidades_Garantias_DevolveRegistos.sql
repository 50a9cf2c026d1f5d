SELECT tbEntidades_Garantias.inCodigo, tbEntidades_Garantias.teDesignacao
FROM tbEntidades_Garantias
WHERE tbEntidades_Garantias.inCodigo > 0 @inCodigo
ORDER BY tbEntidades_Garantias.inCodigo
