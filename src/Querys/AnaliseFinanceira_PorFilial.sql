-- Totais dos documentos de cada filial entre #DATADE# e #DATAATE#
SELECT Empresas.byCodigo Filial,
       ISNULL(Empresas.teNome, '') Designacao,
       SUM(Cabecalhos.moTotal_Mercadoria) TotalMercadoria,
       SUM(Cabecalhos.moTotal_Desconto) TotalDescontos,
       SUM(Cabecalhos.moTotal_Iva) TotalIva,
       SUM(Cabecalhos.moTotal_Liquido) TotalLiquido,
       COUNT(*) NumeroDocumentos
  FROM tbVendas_Cabecalhos Cabecalhos WITH (NOLOCK)
 INNER JOIN tbEmpresas Empresas WITH (NOLOCK) ON Empresas.byCodigo = Cabecalhos.byFilial
 WHERE Cabecalhos.dhData_Emissao BETWEEN '#DATADE# 00:00:00' AND '#DATAATE# 23:59:59'
   AND Cabecalhos.teDocumento_Tipo IN (@documentos)
   @byFilial
 GROUP BY Empresas.byCodigo, Empresas.teNome
 ORDER BY Empresas.byCodigo
