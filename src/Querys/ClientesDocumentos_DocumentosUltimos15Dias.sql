SELECT
    CAST(tbVendas_Cabecalhos.dhData_Emissao AS date) dhData,
    COUNT(*) inDocumentos,
    SUM(tbVendas_Cabecalhos.moTotal_Liquido) moTotal
FROM tbVendas_Cabecalhos
WHERE tbVendas_Cabecalhos.teDocumento_Tipo IN ##Documentos##
    AND tbVendas_Cabecalhos.dhData_Emissao >= DATEADD(DAY, -15, GETDATE())
GROUP BY CAST(tbVendas_Cabecalhos.dhData_Emissao AS date)
ORDER BY dhData
