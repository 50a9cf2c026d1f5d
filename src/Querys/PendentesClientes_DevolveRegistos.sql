SELECT tbClientes.inCodigo
      ,tbClientes.teNome
      ,SUM(tbCCCliPendentes.moPendente) AS Total
FROM tbCCCliPendentes
     INNER JOIN tbClientes ON tbClientes.inCodigo = tbCCCliPendentes.inEntidade
WHERE tbCCCliPendentes.moPendente <> 0
 @docuemntos
GROUP BY tbClientes.inCodigo, tbClientes.teNome
ORDER BY Total DESC
