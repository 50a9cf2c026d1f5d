SELECT TOP (@topFornecedores)
    tbCompras_Cabecalhos.inFornecedor inFornecedor,
    MAX(tbCompras_Cabecalhos.teNome) teNome,
    SUM(tbCompras_Cabecalhos.moTotal_Liquido) moTotal
FROM tbCompras_Cabecalhos
WHERE tbCompras_Cabecalhos.dhData_Emissao >= DATEADD(MONTH, -6, GETDATE())
GROUP BY tbCompras_Cabecalhos.inFornecedor
ORDER BY SUM(tbCompras_Cabecalhos.moTotal_Liquido) DESC
