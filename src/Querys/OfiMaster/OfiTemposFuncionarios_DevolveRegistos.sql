SELECT * FROM (
    SELECT
        tbFuncionarios.byCodigo,
        ISNULL(tbFuncionarios.teNome, '') teNome,
        ISNULL(tbFuncionarios.byFilial, 0) byFilial,
        ISNULL(tbTempos.teDocumento_Tipo, '') teDocumento_Tipo,
        ISNULL(tbTempos.inDocumento_Numero, 0) inDocumento_Numero,
        tbTempos.dhData_Inicio,
        tbTempos.dhData_Fim,
        CASE WHEN CONVERT(varchar(5), tbTempos.dhData_Inicio, 108) BETWEEN @dataInicioManha AND @dataFimManha
            THEN DATEDIFF(minute, tbTempos.dhData_Inicio, tbTempos.dhData_Fim) ELSE 0 END MinutosManha,
        CASE WHEN CONVERT(varchar(5), tbTempos.dhData_Inicio, 108) BETWEEN @dataInicioTarde AND @dataFimTarde
            THEN DATEDIFF(minute, tbTempos.dhData_Inicio, tbTempos.dhData_Fim) ELSE 0 END MinutosTarde
    FROM tbTempos
        INNER JOIN tbFuncionarios ON tbFuncionarios.byCodigo = tbTempos.inFuncionario
    WHERE tbTempos.dhData_Fim IS NOT NULL
) T
WHERE 1 = 1 @documentos @filial @byFuncionario
ORDER BY T.byCodigo, T.dhData_Inicio
