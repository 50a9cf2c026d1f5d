SELECT tbCompras_Guias_Linhas.*
FROM tbCompras_Guias_Linhas
WHERE tbCompras_Guias_Linhas.inCodigo > 0 @inCodigo @inGuia_Numero @teGuia_Tipo @teReferencia @teDescricao @inEntidade
ORDER BY tbCompras_Guias_Linhas.inGuia_Numero, tbCompras_Guias_Linhas.inNumero_Linha
