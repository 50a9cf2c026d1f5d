SELECT TOP (@topClientes)
    tbVendas_Cabecalhos.inEntidade inCliente,
    MAX(tbVendas_Cabecalhos.teNome) teNome,
    SUM(CASE WHEN tbVendas_Cabecalhos.dhData_Emissao >= DATEADD(MONTH, -6, GETDATE()) THEN tbVendas_Cabecalhos.moTotal_Liquido ELSE 0 END) moTotal_Atual,
    SUM(CASE WHEN tbVendas_Cabecalhos.dhData_Emissao < DATEADD(MONTH, -6, GETDATE()) THEN tbVendas_Cabecalhos.moTotal_Liquido ELSE 0 END) moTotal_Anterior
FROM tbVendas_Cabecalhos
WHERE tbVendas_Cabecalhos.dhData_Emissao >= DATEADD(MONTH, -12, GETDATE())
GROUP BY tbVendas_Cabecalhos.inEntidade
ORDER BY moTotal_Atual DESC
