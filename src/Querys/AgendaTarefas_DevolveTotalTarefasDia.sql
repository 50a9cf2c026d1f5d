SELECT COUNT(*)
FROM tbFuncionarios_Tarefas Tarefas
    INNER JOIN tbFuncionarios Funcionarios ON Tarefas.inFuncionario = Funcionarios.byCodigo
WHERE CAST(Tarefas.dhData_Inicio AS date) = CAST(@dia AS date)
    AND (@byFilial = 0 OR Funcionarios.byFilial = @byFilial)
