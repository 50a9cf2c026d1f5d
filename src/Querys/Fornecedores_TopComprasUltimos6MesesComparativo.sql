SELECT TOP (@topFornecedores)
    tbCompras_Cabecalhos.inFornecedor inFornecedor,
    MAX(tbCompras_Cabecalhos.teNome) teNome,
    SUM(CASE WHEN tbCompras_Cabecalhos.dhData_Emissao >= DATEADD(MONTH, -6, GETDATE()) THEN tbCompras_Cabecalhos.moTotal_Liquido ELSE 0 END) moTotal_Atual,
    SUM(CASE WHEN tbCompras_Cabecalhos.dhData_Emissao < DATEADD(MONTH, -6, GETDATE()) THEN tbCompras_Cabecalhos.moTotal_Liquido ELSE 0 END) moTotal_Anterior
FROM tbCompras_Cabecalhos
WHERE tbCompras_Cabecalhos.dhData_Emissao >= DATEADD(MONTH, -12, GETDATE())
GROUP BY tbCompras_Cabecalhos.inFornecedor
ORDER BY moTotal_Atual DESC
