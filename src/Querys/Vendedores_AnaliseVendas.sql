-- Vendas de cada vendedor entre #DATADE# e #DATAATE#: documentos de venda (@documentosCp), '@CSU' e notas de crédito (@NCC)
SELECT Vendedor_Codigo Codigo,
       Vendedor_Nome Nome,
       SUM(CASE WHEN Documento IN (@documentosCp) THEN Valor ELSE 0 END) TotalVendas,
       SUM(CASE WHEN Documento = '@CSU' THEN Valor ELSE 0 END) TotalCsu,
       SUM(CASE WHEN Documento IN (@NCC) THEN Valor ELSE 0 END) TotalNotasCredito,
       SUM(CASE WHEN Documento IN (@NCC) THEN -Valor ELSE Valor END) Total
  FROM (SELECT tbVendas_Cabecalhos.byVendedor Vendedor_Codigo,
               ISNULL(tbVendedores.teNome, '') Vendedor_Nome,
               tbArtigos.inFamilia Familia_Codigo,
               tbVendas_Linhas.teDocumento_Tipo Documento,
               ISNULL(tbVendas_Linhas.moPreco_Total_Liquido, 0) Valor
          FROM tbVendas_Linhas WITH (NOLOCK)
         INNER JOIN tbVendas_Cabecalhos WITH (NOLOCK) ON tbVendas_Cabecalhos.teDocumento_Tipo = tbVendas_Linhas.teDocumento_Tipo
                                                     AND tbVendas_Cabecalhos.inDocumento_Numero = tbVendas_Linhas.inDocumento_Numero
         INNER JOIN tbVendedores WITH (NOLOCK) ON tbVendedores.byCodigo = tbVendas_Cabecalhos.byVendedor
          LEFT JOIN tbArtigos WITH (NOLOCK) ON tbArtigos.inNumero = tbVendas_Linhas.inArtigo
         WHERE tbVendas_Cabecalhos.dhData_Emissao BETWEEN '#DATADE#' AND '#DATAATE#'
           AND (tbVendas_Linhas.teDocumento_Tipo IN (@documentosCp, @NCC) OR tbVendas_Linhas.teDocumento_Tipo = '@CSU')) Vendas
 WHERE 1 = 1 @Vendedores @Familia
 GROUP BY Vendedor_Codigo, Vendedor_Nome
 ORDER BY Vendedor_Codigo
