SELECT Id
      ,Utilizador
      ,IdCliente
      ,TipoDocumento
      ,Nome
      ,Morada
      ,LocalidadePostal
      ,CodigoPostal
      ,Nif
      ,IdTipo
      ,IdVendedor
      ,IdArmazem
FROM tbEncomendasTemp_Cab
WHERE Id > 0
 @IdCabecalho
 @IdCliente
 @IdArmazem
 @Utilizador
 @TipoDocumento
ORDER BY Id
