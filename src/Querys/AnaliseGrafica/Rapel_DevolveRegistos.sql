SELECT
    YEAR(tbVendas_Cabecalhos.dhData_Emissao) Ano,
    MONTH(tbVendas_Cabecalhos.dhData_Emissao) Mes,
    ISNULL(SUM(tbVendas_Cabecalhos.moTotal_Descontado), 0) Total
FROM tbVendas_Cabecalhos
WHERE YEAR(tbVendas_Cabecalhos.dhData_Emissao) = YEAR(GETDATE())
    AND (LTRIM(RTRIM('@inEntidade')) = '' OR CAST(tbVendas_Cabecalhos.inEntidade AS nvarchar(20)) = LTRIM(RTRIM('@inEntidade')))
GROUP BY YEAR(tbVendas_Cabecalhos.dhData_Emissao), MONTH(tbVendas_Cabecalhos.dhData_Emissao)
ORDER BY Ano, Mes
