SELECT
    YEAR(tbVendas_Cabecalhos.dhData_Vencimento) Ano,
    MONTH(tbVendas_Cabecalhos.dhData_Vencimento) Mes,
    ISNULL(SUM(tbVendas_Cabecalhos.moTotal_Liquido), 0) Total
FROM tbVendas_Cabecalhos
WHERE ISNULL(tbVendas_Cabecalhos.loLiquidado, 0) = 0
    AND (LTRIM(RTRIM('@inEntidade')) = '' OR CAST(tbVendas_Cabecalhos.inEntidade AS nvarchar(20)) = LTRIM(RTRIM('@inEntidade')))
GROUP BY YEAR(tbVendas_Cabecalhos.dhData_Vencimento), MONTH(tbVendas_Cabecalhos.dhData_Vencimento)
ORDER BY Ano, Mes
