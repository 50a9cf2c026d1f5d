SELECT
    tbTarefas_Predefinidas.inCodigo,
    tbTarefas_Predefinidas.teDescricao,
    tbTarefas_Predefinidas.nuTempo
FROM tbTarefas_Predefinidas
WHERE tbTarefas_Predefinidas.inCodigo > 0
    @inCodigo
    @teDescricao
