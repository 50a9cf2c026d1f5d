SELECT DISTINCT Tarefas.inCodigo Codigo
      ,ISNULL(Tarefas.inFuncionario, 0) Funcionario
      ,ISNULL(Funcionarios.teNome, '') NomeFuncionario
      ,ISNULL(Tarefas.teDocumento_Tipo, '') TipoDocumento
      ,ISNULL(Tarefas.inDocumento_Numero, 0) NumeroDocumento
      ,ISNULL(Cabecalho.teProcesso, '') Matricula
      ,Tarefas.dhData_Inicio DataInicio
      ,Tarefas.dhData_Fim DataFim
      ,ISNULL(Tarefas.teDescricao, '') Descricao
      ,ISNULL(Tarefas.loConcluido, 0) Concluido
FROM tbFuncionarios_Tarefas Tarefas
    LEFT JOIN tbFuncionarios Funcionarios ON Tarefas.inFuncionario = Funcionarios.byCodigo
    LEFT JOIN tbFuncionarios_Funcionario_Grupo ON tbFuncionarios_Funcionario_Grupo.inFuncionario = Funcionarios.byCodigo
    LEFT JOIN tbVendas_Cabecalhos Cabecalho ON Tarefas.teDocumento_Tipo = Cabecalho.teDocumento_Tipo AND Tarefas.inDocumento_Numero = Cabecalho.inDocumento_Numero
WHERE Tarefas.inCodigo > 0
    @inCodigo
    @inFuncionario
    @inDocumento_Numero
    @dhData_Inicio
    @dhData_Fim
    @teDescricao
    @teDocumento_Tipo
    @matricula
    @inGrupo
    @docsFechados
    @teFechoTipo
    @byFilial
