-- Movimentos (documentos) das oficinas de cada filial entre #DATADE# e #DATAATE#
SELECT EstadosEmpresas.byCodigo Filial,
       ISNULL(EstadosEmpresas.teNome, '') Designacao,
       COUNT(*) NumeroDocumentos,
       SUM(Cabecalhos.moTotal_Liquido) Total
  FROM tbVendas_Cabecalhos Cabecalhos WITH (NOLOCK)
 INNER JOIN tbEmpresas EstadosEmpresas WITH (NOLOCK) ON EstadosEmpresas.byCodigo = Cabecalhos.byFilial
 WHERE Cabecalhos.dhData_Emissao BETWEEN '#DATADE# 00:00:00' AND '#DATAATE# 23:59:59'
   AND Cabecalhos.teDocumento_Tipo IN (@documentos)
   @byFilial
 GROUP BY EstadosEmpresas.byCodigo, EstadosEmpresas.teNome
 ORDER BY EstadosEmpresas.byCodigo
