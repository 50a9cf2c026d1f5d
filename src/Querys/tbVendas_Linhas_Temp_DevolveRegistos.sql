SELECT tbVendas_Linhas_Temp.*
FROM tbVendas_Linhas_Temp
WHERE 1 = 1 @inDocumento_Numero @teDocumento_Tipo
ORDER BY tbVendas_Linhas_Temp.inNumero_Linha
