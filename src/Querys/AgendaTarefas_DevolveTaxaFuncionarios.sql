-- Taxa de ocupação de cada funcionário ativo no período do dia (dataInicio a dataFim).
SELECT DISTINCT Funcionarios.byCodigo Funcionario
      ,ISNULL(Funcionarios.teNome, '') NomeFuncionario
      ,ISNULL(Ocupacao.Minutos, 0) MinutosOcupados
      ,DATEDIFF(MINUTE, @dataInicio, @dataFim) MinutosDisponiveis
      ,ISNULL(CAST(ISNULL(Ocupacao.Minutos, 0) * 100.0 / NULLIF(DATEDIFF(MINUTE, @dataInicio, @dataFim), 0) AS decimal(18,2)), 0) Taxa
FROM tbFuncionarios Funcionarios
    LEFT JOIN tbFuncionarios_Funcionario_Grupo ON tbFuncionarios_Funcionario_Grupo.inFuncionario = Funcionarios.byCodigo
    LEFT JOIN (SELECT Tarefas.inFuncionario
                     ,SUM(DATEDIFF(MINUTE, Tarefas.dhData_Inicio, Tarefas.dhData_Fim)) Minutos
               FROM tbFuncionarios_Tarefas Tarefas
                   LEFT JOIN tbVendas_Cabecalhos Cabecalho ON Tarefas.teDocumento_Tipo = Cabecalho.teDocumento_Tipo AND Tarefas.inDocumento_Numero = Cabecalho.inDocumento_Numero
               WHERE CAST(Tarefas.dhData_Inicio AS date) = CAST(@dataSqlParameter AS date)
                   AND Tarefas.dhData_Inicio >= @dataInicio
                   AND Tarefas.dhData_Fim <= @dataFim
                   AND (@documentoFecho = '' OR ISNULL(Cabecalho.teFecho_Tipo, '') <> @documentoFecho)
               GROUP BY Tarefas.inFuncionario) Ocupacao ON Ocupacao.inFuncionario = Funcionarios.byCodigo
WHERE ISNULL(Funcionarios.loInactivo, 0) = 0
    AND (@byFilial = 0 OR Funcionarios.byFilial = @byFilial)
    @inGrupo
ORDER BY Funcionarios.byCodigo
