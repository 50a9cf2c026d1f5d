SELECT tbClientes.inCodigo
      ,tbClientes.teNome
      ,SUM(tbCCCliPendentes.moPendente) AS Total
FROM tbCCCliPendentes
     INNER JOIN tbClientes ON tbClientes.inCodigo = tbCCCliPendentes.inCliente
WHERE tbCCCliPendentes.moPendente <> 0
 @docuemntos
 @clientes
GROUP BY tbClientes.inCodigo, tbClientes.teNome
ORDER BY Total DESC
