SELECT * FROM (
    SELECT
        tbTempos.inDocumento_Numero,
        tbTempos.teDocumento_Tipo,
        tbTempos.inFuncionario,
        ISNULL(tbFuncionarios.teNome, '') teFuncionario,
        tbTempos.dhData_Inicio,
        ISNULL(tbTempos.dhData_Fim, GETDATE()) dhData_Fim,
        DATEDIFF(minute, tbTempos.dhData_Inicio, ISNULL(tbTempos.dhData_Fim, GETDATE())) Minutos,
        ISNULL(tbVendas_Cabecalhos.byFilial, 0) byFilial
    FROM tbTempos
        LEFT JOIN tbFuncionarios ON tbFuncionarios.byCodigo = tbTempos.inFuncionario
        LEFT JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero = tbTempos.inDocumento_Numero
            AND tbVendas_Cabecalhos.teDocumento_Tipo = tbTempos.teDocumento_Tipo
    WHERE 1 = 1 @funcionario
) T
WHERE 1 = 1 @filial @numeroDocumento @tipoDocumento
ORDER BY T.dhData_Inicio
