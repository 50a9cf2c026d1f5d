SELECT
    tbFuncionarios_Funcionario_Grupo.inFuncionario,
    tbFuncionarios_Funcionario_Grupo.inGrupo,
    ISNULL(tbFuncionarios.teNome, '') teNome_Funcionario,
    ISNULL(tbFuncionarios_Grupos.teDescricao, '') teDescricao_Grupo
FROM tbFuncionarios_Funcionario_Grupo
    LEFT JOIN tbFuncionarios ON tbFuncionarios.byCodigo = tbFuncionarios_Funcionario_Grupo.inFuncionario
    LEFT JOIN tbFuncionarios_Grupos ON tbFuncionarios_Grupos.inCodigo = tbFuncionarios_Funcionario_Grupo.inGrupo
WHERE tbFuncionarios_Funcionario_Grupo.inFuncionario > 0
    @inFuncionario
    @inGrupo
    @byFilial
    @loInactivo
ORDER BY tbFuncionarios_Funcionario_Grupo.inFuncionario, tbFuncionarios_Funcionario_Grupo.inGrupo
