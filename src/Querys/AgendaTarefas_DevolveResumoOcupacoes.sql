-- Taxa de ocupação de cada grupo de funcionários no período do dia (dataInicio a dataFim):
-- minutos das tarefas nesse período sobre os minutos do período de todos os funcionários ativos do grupo.
SELECT Grupos.inCodigo Grupo
      ,ISNULL(Grupos.teDescricao, '') DescricaoGrupo
      ,COUNT(Funcionarios.byCodigo) Funcionarios
      ,ISNULL(SUM(Ocupacao.Minutos), 0) MinutosOcupados
      ,COUNT(Funcionarios.byCodigo) * DATEDIFF(MINUTE, @dataInicio, @dataFim) MinutosDisponiveis
      ,ISNULL(CAST(ISNULL(SUM(Ocupacao.Minutos), 0) * 100.0 / NULLIF(COUNT(Funcionarios.byCodigo) * DATEDIFF(MINUTE, @dataInicio, @dataFim), 0) AS decimal(18,2)), 0) Taxa
FROM tbFuncionarios_Grupos Grupos
    INNER JOIN tbFuncionarios_Funcionario_Grupo FuncionarioGrupo ON FuncionarioGrupo.inGrupo = Grupos.inCodigo
    INNER JOIN tbFuncionarios Funcionarios ON Funcionarios.byCodigo = FuncionarioGrupo.inFuncionario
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
GROUP BY Grupos.inCodigo, Grupos.teDescricao
ORDER BY Grupos.inCodigo
