-- Quantidades e valores vendidos por família entre #DATADE# e #DATAATE#
SELECT ISNULL(tbArtigos_Familias.teDescricao, '') Familia,
       SUM(tbVendas_Linhas.nuQuantidade) Quantidade,
       SUM(tbVendas_Linhas.moPreco_Total_Liquido) Total
  FROM tbVendas_Linhas WITH (NOLOCK)
 INNER JOIN tbVendas_Cabecalhos WITH (NOLOCK) ON tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Linhas.teDocumento_Tipo
                                             AND tbVendas_Cabecalhos.inDocumento_Numero = tbVendas_Linhas.inDocumento_Numero
  LEFT JOIN tbArtigos WITH (NOLOCK) ON tbArtigos.inNumero = tbVendas_Linhas.inArtigo
  LEFT JOIN tbArtigos_Familias WITH (NOLOCK) ON tbArtigos_Familias.inCodigo = tbArtigos.inFamilia
 WHERE tbVendas_Cabecalhos.dhData_Emissao BETWEEN '#DATADE#' AND '#DATAATE#'
   AND tbVendas_Linhas.teDocumento_Tipo IN (@documentos)
   @idFilial
 GROUP BY ISNULL(tbArtigos_Familias.teDescricao, '')
 ORDER BY Familia
