SELECT tbVendas_Guias_Linhas.*
FROM tbVendas_Guias_Linhas
WHERE 1 = 1 @inCodigo @inGuia_Numero @teGuia_Tipo @teReferencia @teDescricao @inEntidade
ORDER BY tbVendas_Guias_Linhas.teGuia_Tipo, tbVendas_Guias_Linhas.inGuia_Numero, tbVendas_Guias_Linhas.inNumero_Linha
