-- Vendas por filial: no período (#DATADE# a #DATAATE#), no mês (#MESDE# a #MESATE#) e acumuladas (#MESDE# a #MESFIM#)
SELECT Empresas.byCodigo Filial,
       ISNULL(Empresas.teNome, '') Designacao,
       SUM(CASE WHEN Cabecalhos.dhData_Emissao BETWEEN '#DATADE# 00:00:00' AND '#DATAATE# 23:59:59' THEN Cabecalhos.moTotal_Descontado ELSE 0 END) TotalPeriodo,
       SUM(CASE WHEN Cabecalhos.dhData_Emissao BETWEEN '#MESDE# 00:00:00' AND '#MESATE# 23:59:59' THEN Cabecalhos.moTotal_Descontado ELSE 0 END) TotalMes,
       SUM(CASE WHEN Cabecalhos.dhData_Emissao BETWEEN '#MESDE# 00:00:00' AND '#MESFIM# 23:59:59' THEN Cabecalhos.moTotal_Descontado ELSE 0 END) TotalAcumulado,
       SUM(CASE WHEN Cabecalhos.dhData_Emissao BETWEEN '#DATADE# 00:00:00' AND '#DATAATE# 23:59:59' THEN 1 ELSE 0 END) NumeroDocumentos
  FROM tbVendas_Cabecalhos Cabecalhos WITH (NOLOCK)
 INNER JOIN tbEmpresas Empresas WITH (NOLOCK) ON Empresas.byCodigo = Cabecalhos.byFilial
 WHERE Cabecalhos.teDocumento_Tipo IN (@documentos)
   AND Cabecalhos.byVendedor = #VENDEDOR#
 GROUP BY Empresas.byCodigo, Empresas.teNome
 ORDER BY Empresas.byCodigo
