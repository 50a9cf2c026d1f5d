SELECT tbViaturas.teMatricula Matricula
      ,ISNULL(tbViaturas.teMarca, '') Marca
      ,ISNULL(tbViaturas.teModelo, '') Modelo
      ,ISNULL(tbViaturas.teQuilometros, '') Quilometros
      ,ISNULL(tbViaturas.loAutorizo_Transmissao_Dados, 0) AutorizoTransmissaoDados
FROM tbViaturas
WHERE tbViaturas.teMatricula <> ''
    @matricula
ORDER BY tbViaturas.teMatricula
