SELECT tbPesquisasClientes.Id
      ,tbPesquisasClientes.IdCliente
      ,tbPesquisasClientes.UtilizadorPesquisa
      ,tbPesquisasClientes.NomeCliente
      ,tbPesquisasClientes.TermoPesquisa
      ,tbPesquisasClientes.Data
      ,CAST(tbPesquisasClientes.Comprado AS int) AS Comprado
      ,CAST(tbPesquisasClientes.Existe AS int) AS Existe
      ,tbPesquisasClientes.NumeroRegistos
      ,COUNT(*) OVER () AS Total
FROM tbPesquisasClientes
WHERE tbPesquisasClientes.Id > 0
 @utilizador
 @cliente
 @referencia
 @dataInicio
 @dataFim
ORDER BY tbPesquisasClientes.Data DESC, tbPesquisasClientes.Id DESC
