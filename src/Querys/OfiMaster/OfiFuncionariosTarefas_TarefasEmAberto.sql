SELECT
    T.inCodigo,
    T.inFuncionario,
    ISNULL(tbFuncionarios.teNome, '') teFuncionario,
    ISNULL(T.teDocumento_Tipo, '') teDocumento_Tipo,
    ISNULL(T.inDocumento_Numero, 0) inDocumento_Numero,
    ISNULL(T.teDescricao, '') teDescricao,
    T.dhData_Inicio,
    ISNULL(T.dhData_Fim, T.dhData_Inicio) dhData_Fim,
    ISNULL(T.loConcluido, 0) loConcluido
FROM tbFuncionarios_Tarefas T
    LEFT JOIN tbFuncionarios ON tbFuncionarios.byCodigo = T.inFuncionario
WHERE ISNULL(T.loConcluido, 0) = 0 @inFuncionario
ORDER BY T.dhData_Inicio
