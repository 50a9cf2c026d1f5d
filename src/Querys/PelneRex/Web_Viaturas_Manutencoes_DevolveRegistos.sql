SELECT @paginado,
    tbWebViaturas_Manutencoes.inRegisto,
    ISNULL(tbWebViaturas_Manutencoes.teMatricula, '') teMatricula,
    ISNULL(tbWebViaturas_Manutencoes.dhDataSaida, CAST('1980-01-01' AS datetime)) dhDataSaida,
    ISNULL(tbWebViaturas_Manutencoes.dhDataEntrada, CAST('1980-01-01' AS datetime)) dhDataEntrada,
    ISNULL(tbWebViaturas_Manutencoes.byOperador, 0) byOperador,
    ISNULL(tbWebViaturas_Manutencoes.teOperador, '') teOperador,
    ISNULL(tbWebViaturas_Manutencoes.inKmInicio, 0) inKmInicio,
    ISNULL(tbWebViaturas_Manutencoes.inKmFim, 0) inKmFim,
    ISNULL(tbWebViaturas_Manutencoes.byFilial, 0) byFilial,
    ISNULL(tbWebViaturas_Manutencoes.teObservacoes_Manutencao, '') teObservacoes_Manutencao,
    ISNULL(tbWebViaturas_Manutencoes.loAtivo, 0) loAtivo
FROM tbWebViaturas_Manutencoes
WHERE 1 = 1 @inRegisto @teMatricula @datas
