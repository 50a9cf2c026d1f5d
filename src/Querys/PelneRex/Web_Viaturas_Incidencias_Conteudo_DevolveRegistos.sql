SELECT
    tbWebViaturas_Incidencias_Conteudo.inRegisto,
    ISNULL(tbWebViaturas_Incidencias_Conteudo.inIncidencia, 0) inIncidencia,
    ISNULL(tbWebViaturas_Incidencias_Conteudo.teCaminho, '') teCaminho,
    ISNULL(tbWebViaturas_Incidencias_Conteudo.teDesignacao, '') teDesignacao
FROM tbWebViaturas_Incidencias_Conteudo
WHERE 1 = 1 @inRegisto @inIncidencia
ORDER BY tbWebViaturas_Incidencias_Conteudo.inRegisto
