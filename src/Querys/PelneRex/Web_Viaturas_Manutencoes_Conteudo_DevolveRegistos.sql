SELECT
    tbWebViaturas_Manutencoes_Conteudo.inRegisto,
    ISNULL(tbWebViaturas_Manutencoes_Conteudo.inManutencao, 0) inManutencao,
    ISNULL(tbWebViaturas_Manutencoes_Conteudo.teCaminho, '') teCaminho,
    ISNULL(tbWebViaturas_Manutencoes_Conteudo.teDesignacao, '') teDesignacao
FROM tbWebViaturas_Manutencoes_Conteudo
WHERE 1 = 1 @inRegisto @inManutencao
ORDER BY tbWebViaturas_Manutencoes_Conteudo.inRegisto
