SELECT tbVendas_Encomendas_Linhas.*
FROM tbVendas_Encomendas_Linhas
WHERE 1 = 1 @inCodigo @inEncomenda_Numero @teEncomenda_Tipo @teReferencia @teDescricao @inEntidade
ORDER BY tbVendas_Encomendas_Linhas.teEncomenda_Tipo, tbVendas_Encomendas_Linhas.inEncomenda_Numero, tbVendas_Encomendas_Linhas.inNumero_Linha
