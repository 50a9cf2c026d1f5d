SELECT
    tbTarefas_Predefinidas_Grupos.inTarefa,
    tbTarefas_Predefinidas_Grupos.inGrupo,
    ISNULL(tbFuncionarios_Grupos.teDescricao, '') teDescricao_Grupo
FROM tbTarefas_Predefinidas_Grupos
    LEFT JOIN tbFuncionarios_Grupos ON tbFuncionarios_Grupos.inCodigo = tbTarefas_Predefinidas_Grupos.inGrupo
WHERE tbTarefas_Predefinidas_Grupos.inTarefa > 0
    @inTarefa
    @inGrupo
ORDER BY tbTarefas_Predefinidas_Grupos.inTarefa, tbTarefas_Predefinidas_Grupos.inGrupo
