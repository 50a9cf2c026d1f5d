SELECT tbVendas_Linhas.*
FROM tbVendas_Linhas
WHERE 1 = 1 @inCodigo @inDocumento_Numero @teDocumento_Tipo @teReferencia @teDescricao @inEntidade @tePosicao
ORDER BY tbVendas_Linhas.teDocumento_Tipo, tbVendas_Linhas.inDocumento_Numero, tbVendas_Linhas.inNumero_Linha
