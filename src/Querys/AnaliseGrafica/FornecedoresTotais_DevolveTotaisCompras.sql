SELECT
    YEAR(tbCompras_Cabecalhos.dhData_Emissao) Ano,
    MONTH(tbCompras_Cabecalhos.dhData_Emissao) Mes,
    ISNULL(SUM(tbCompras_Cabecalhos.moTotal_Descontado), 0) Total
FROM tbCompras_Cabecalhos
WHERE YEAR(tbCompras_Cabecalhos.dhData_Emissao) >= YEAR(GETDATE()) - 1
GROUP BY YEAR(tbCompras_Cabecalhos.dhData_Emissao), MONTH(tbCompras_Cabecalhos.dhData_Emissao)
ORDER BY Ano, Mes
