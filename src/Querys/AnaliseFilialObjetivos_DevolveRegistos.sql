-- Objetivo mensal de cada filial e o que foi vendido entre @dataInicial e @dataFinal
SELECT Empresas.byCodigo Filial,
       ISNULL(Empresas.teNome, '') Designacao,
       ISNULL(Empresas.moObjetivo_Mensal, 0) Objetivo,
       SUM(Cabecalhos.moTotal_Descontado) Realizado
  FROM tbVendas_Cabecalhos Cabecalhos WITH (NOLOCK)
 INNER JOIN tbEmpresas Empresas WITH (NOLOCK) ON Empresas.byCodigo = Cabecalhos.byFilial
 WHERE Cabecalhos.teDocumento_Tipo IN (@documentos)
   AND Cabecalhos.dhData_Emissao BETWEEN '@dataInicial' AND '@dataFinal'
 @byFilial
 GROUP BY Empresas.byCodigo, Empresas.teNome, Empresas.moObjetivo_Mensal
 ORDER BY Empresas.byCodigo
