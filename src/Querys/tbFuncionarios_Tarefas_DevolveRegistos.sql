SELECT
    Tarefas.inCodigo,
    Tarefas.inFuncionario,
    Tarefas.teDocumento_Tipo,
    Tarefas.inDocumento_Numero,
    Tarefas.dhData_Inicio,
    Tarefas.dhData_Fim,
    Tarefas.teDescricao,
    Tarefas.loConcluido,
    ISNULL(Funcionarios.teNome, '') teNome_Funcionario
FROM tbFuncionarios_Tarefas Tarefas
    LEFT JOIN tbFuncionarios Funcionarios ON Funcionarios.byCodigo = Tarefas.inFuncionario
WHERE Tarefas.inCodigo > 0
    @inCodigo
    @inFuncionario
    @teDocumento_Tipo
    @inDocumento_Numero
    @dhData_Inicio
    @dhData_Fim
    @teDescricao
    @inGrupo
