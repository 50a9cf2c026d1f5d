SELECT
    tbWebViaturas_Combustivel_Conteudo.inRegisto,
    ISNULL(tbWebViaturas_Combustivel_Conteudo.inRegistoCombustivel, 0) inRegistoCombustivel,
    ISNULL(tbWebViaturas_Combustivel_Conteudo.teCaminho, '') teCaminho,
    ISNULL(tbWebViaturas_Combustivel_Conteudo.teDesignacao, '') teDesignacao
FROM tbWebViaturas_Combustivel_Conteudo
WHERE 1 = 1 @inRegisto @Combustivel
ORDER BY tbWebViaturas_Combustivel_Conteudo.inRegisto
