SELECT TOP (@topClientes)
    tbVendas_Cabecalhos.inEntidade inCliente,
    MAX(tbVendas_Cabecalhos.teNome) teNome,
    SUM(tbVendas_Cabecalhos.moTotal_Liquido) moTotal
FROM tbVendas_Cabecalhos
WHERE tbVendas_Cabecalhos.dhData_Emissao >= DATEADD(MONTH, -6, GETDATE())
GROUP BY tbVendas_Cabecalhos.inEntidade
ORDER BY SUM(tbVendas_Cabecalhos.moTotal_Liquido) DESC
