SELECT tbOperadores.byCodigo
      ,tbOperadores.byNumero
      ,ISNULL(tbOperadores.teNome, '') teNome
FROM tbOperadores
WHERE tbOperadores.byNumero < 200
ORDER BY tbOperadores.teNome
