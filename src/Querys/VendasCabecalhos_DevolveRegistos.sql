-- Cabeçalhos de vendas; o método junta os filtros (AND ...), a ordem e a paginação; Total conta todos os registos do filtro
SELECT tbVendas_Cabecalhos.teDocumento_Tipo TipoDocumento,
       tbVendas_Cabecalhos.inDocumento_Numero NumeroDocumento,
       tbVendas_Cabecalhos.dhData_Emissao Data,
       tbVendas_Cabecalhos.dhData_Inicio DataInicio,
       tbVendas_Cabecalhos.dhData_Fim DataFim,
       ISNULL(tbVendas_Cabecalhos.teProcesso, '') Matricula,
       tbVendas_Cabecalhos.byFilial Filial,
       tbVendas_Cabecalhos.inCliente Cliente,
       ISNULL(tbClientes.teNome, '') Nome,
       tbVendas_Cabecalhos.inEstado Estado,
       ISNULL(tbVendas_Cabecalhos.teFecho_Tipo, '') TipoFecho,
       ISNULL(tbVendas_Cabecalhos.moTotal_Liquido, 0) TotalDocumento,
       COUNT(*) OVER () Total
  FROM tbVendas_Cabecalhos WITH (NOLOCK)
  LEFT JOIN tbClientes WITH (NOLOCK) ON tbClientes.inCodigo = tbVendas_Cabecalhos.inCliente
 WHERE 1 = 1
