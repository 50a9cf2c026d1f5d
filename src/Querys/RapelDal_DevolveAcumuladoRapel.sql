SELECT ISNULL(SUM(tbVendas_Linhas.moPreco_Total_Descontado), 0) AS ValorRapel
      ,ISNULL(SUM(tbVendas_Linhas.nuQuantidade), 0) AS QuantidadeRapel
FROM tbVendas_Linhas
     INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Linhas.teDocumento_Tipo
                                   AND tbVendas_Cabecalhos.inDocumento_Numero = tbVendas_Linhas.inDocumento_Numero
     INNER JOIN tbArtigos ON tbArtigos.inNumero = tbVendas_Linhas.inArtigo
WHERE (tbVendas_Cabecalhos.inEntidade = '@entidade' OR '@entidade' = '')
 @datas
 @inArtigoGrupo
 @inFamilia
 @inSubFamilia
 @inMarca
 @excecao
