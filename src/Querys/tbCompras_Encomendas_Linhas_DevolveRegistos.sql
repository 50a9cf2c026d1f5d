SELECT tbCompras_Encomendas_Linhas.*
FROM tbCompras_Encomendas_Linhas
WHERE tbCompras_Encomendas_Linhas.inCodigo > 0 @inCodigo @inEncomenda_Numero @teEncomenda_Tipo @teReferencia @teDescricao @inEntidade
ORDER BY tbCompras_Encomendas_Linhas.inEncomenda_Numero, tbCompras_Encomendas_Linhas.inNumero_Linha
