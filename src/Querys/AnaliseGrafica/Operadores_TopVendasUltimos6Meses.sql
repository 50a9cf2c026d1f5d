SELECT TOP @topOperadores
    tbVendas_Cabecalhos.byOperador Codigo,
    ISNULL(MAX(tbOperadores.teNome), '') Nome,
    ISNULL(SUM(tbVendas_Cabecalhos.moTotal_Descontado), 0) Total
FROM tbVendas_Cabecalhos
    LEFT JOIN tbOperadores ON tbOperadores.byNumero = tbVendas_Cabecalhos.byOperador
WHERE tbVendas_Cabecalhos.dhData_Emissao >= DATEADD(month, -6, GETDATE())
GROUP BY tbVendas_Cabecalhos.byOperador
ORDER BY Total DESC
