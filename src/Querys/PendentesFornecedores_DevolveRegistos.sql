SELECT tbFornecedores.inCodigo
      ,tbFornecedores.teNome
      ,SUM(tbCCForPendentes.moPendente) AS Total
FROM tbCCForPendentes
     INNER JOIN tbFornecedores ON tbFornecedores.inCodigo = tbCCForPendentes.inEntidade
WHERE tbCCForPendentes.moPendente <> 0
GROUP BY tbFornecedores.inCodigo, tbFornecedores.teNome
ORDER BY Total DESC
