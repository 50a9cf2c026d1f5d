SELECT
    YEAR(tbVendas_Cabecalhos.dhData_Emissao) Ano,
    MONTH(tbVendas_Cabecalhos.dhData_Emissao) Mes,
    ISNULL(SUM(tbVendas_Cabecalhos.moTotal_Liquido), 0) Total
FROM tbVendas_Cabecalhos
WHERE tbVendas_Cabecalhos.teDocumento_Tipo IN @documentos
    AND (LTRIM(RTRIM('@cliente')) = '' OR CAST(tbVendas_Cabecalhos.inEntidade AS nvarchar(20)) = LTRIM(RTRIM('@cliente')))
GROUP BY YEAR(tbVendas_Cabecalhos.dhData_Emissao), MONTH(tbVendas_Cabecalhos.dhData_Emissao)
ORDER BY Ano, Mes
