SELECT tbVendas_Linhas.teDocumento_Tipo
      ,tbVendas_Linhas.inDocumento_Numero
      ,tbArtigos.teReferencia
      ,tbArtigos.teDesignacao
      ,tbVendas_Linhas.moPreco_Unitario_Descontado
      ,tbVendas_Linhas.nuQuantidade
      ,tbVendas_Linhas.moPreco_Total_Descontado
      ,COUNT(*) OVER () AS Total
FROM tbVendas_Linhas
     INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Linhas.teDocumento_Tipo
                                   AND tbVendas_Cabecalhos.inDocumento_Numero = tbVendas_Linhas.inDocumento_Numero
     INNER JOIN tbArtigos ON tbArtigos.inNumero = tbVendas_Linhas.inArtigo
WHERE tbVendas_Linhas.nuQuantidade <> 0
 @entidade
 @datas
 @inArtigoGrupo
 @inFamilia
 @inSubFamilia
 @inMarca
 @excecao
ORDER BY tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Linhas.teDocumento_Tipo, tbVendas_Linhas.inDocumento_Numero, tbVendas_Linhas.inNumero_Linha
