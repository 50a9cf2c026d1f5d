SELECT tbCompras_Linhas.*
FROM tbCompras_Linhas
WHERE tbCompras_Linhas.inCodigo > 0 @inCodigo @inDocumento_Numero @teDocumento_Tipo @teReferencia @teDescricao @inEntidade @tePosicao
ORDER BY tbCompras_Linhas.inDocumento_Numero, tbCompras_Linhas.inNumero_Linha
