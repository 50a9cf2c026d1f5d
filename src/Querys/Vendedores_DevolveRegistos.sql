SELECT tbFuncionarios.byCodigo AS byNumero
      ,tbFuncionarios.teNome
FROM tbFuncionarios
WHERE tbFuncionarios.loVendedor = 1
  AND ISNULL(tbFuncionarios.loInactivo, 0) = 0
 @teNome
ORDER BY tbFuncionarios.teNome
