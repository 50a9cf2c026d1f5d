-- Vendas por grupo de artigos e por data; o método junta ORDER BY t3.Data e a paginação
SELECT t3.Grupo, t3.Data, t3.Quantidade, t3.Total
  FROM (SELECT ISNULL(tbArtigos_Grupos.teDescricao, '') Grupo,
               tbVendas_Cabecalhos.dhData_Emissao Data,
               SUM(tbVendas_Linhas.nuQuantidade) Quantidade,
               SUM(tbVendas_Linhas.moPreco_Total_Liquido) Total
          FROM tbVendas_Cabecalhos WITH (NOLOCK)
         INNER JOIN tbVendas_Linhas WITH (NOLOCK) ON tbVendas_Linhas.teDocumento_Tipo = tbVendas_Cabecalhos.teDocumento_Tipo
                                                 AND tbVendas_Linhas.inDocumento_Numero = tbVendas_Cabecalhos.inDocumento_Numero
          LEFT JOIN tbArtigos WITH (NOLOCK) ON tbArtigos.inNumero = tbVendas_Linhas.inArtigo
          LEFT JOIN tbArtigos_Grupos WITH (NOLOCK) ON tbArtigos_Grupos.inCodigo = tbArtigos.inArtigo_Grupo
         WHERE @DataDe @DataAte @Documentos @Filial @Cliente
         GROUP BY ISNULL(tbArtigos_Grupos.teDescricao, ''), tbVendas_Cabecalhos.dhData_Emissao) t3
