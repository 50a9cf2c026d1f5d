-- Taxa de ocupação do dia: minutos das tarefas do dia sobre uma jornada de 8 horas (480 minutos) de cada funcionário ativo.
SELECT ISNULL(CAST(
           (SELECT ISNULL(SUM(DATEDIFF(MINUTE, Tarefas.dhData_Inicio, Tarefas.dhData_Fim)), 0)
            FROM tbFuncionarios_Tarefas Tarefas
                INNER JOIN tbFuncionarios Funcionarios ON Tarefas.inFuncionario = Funcionarios.byCodigo
            WHERE CAST(Tarefas.dhData_Inicio AS date) = CAST(@dataSqlParameter AS date)
                AND (@byFilial = 0 OR Funcionarios.byFilial = @byFilial)) * 100.0
       / NULLIF((SELECT COUNT(*) * 480
                 FROM tbFuncionarios Funcionarios
                 WHERE ISNULL(Funcionarios.loInactivo, 0) = 0
                     AND (@byFilial = 0 OR Funcionarios.byFilial = @byFilial)), 0) AS decimal(18,2)), 0)
