SELECT tbFinanceiros_Linhas.*
FROM tbFinanceiros_Linhas
WHERE tbFinanceiros_Linhas.inCodigo > 0 @inCodigo @inLinha @teCabecalho_Tipo @inCabecalho_Numero
ORDER BY tbFinanceiros_Linhas.inCodigo
