SELECT
    O.inFuncionario,
    ISNULL(tbFuncionarios.teNome, '') teFuncionario,
    O.inOcupacao,
    ISNULL(tbOcupacoes.teDescricao, '') teOcupacao,
    O.dhData
FROM tbFuncionarios_Ocupacoes O
    LEFT JOIN tbFuncionarios ON tbFuncionarios.byCodigo = O.inFuncionario
    LEFT JOIN tbOcupacoes ON tbOcupacoes.inCodigo = O.inOcupacao
WHERE O.dhData = (SELECT MAX(O2.dhData) FROM tbFuncionarios_Ocupacoes O2 WHERE O2.inFuncionario = O.inFuncionario) @funcionario
ORDER BY O.inFuncionario
