SELECT
    tbVendas_Cabecalhos.inDocumento_Numero,
    tbVendas_Cabecalhos.teDocumento_Tipo,
    tbVendas_Cabecalhos.dhData_Emissao,
    ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
    ISNULL(tbVendas_Cabecalhos.byFilial, 0) byFilial,
    ISNULL(tbVendas_Cabecalhos.moTotal_Liquido, 0) moTotal_Liquido
FROM tbVendas_Cabecalhos
WHERE tbVendas_Cabecalhos.dhData_Emissao >= @dataInicio
    AND tbVendas_Cabecalhos.dhData_Emissao <= @dataFim
    AND (@byFilial = 0 OR tbVendas_Cabecalhos.byFilial = @byFilial)
ORDER BY tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Cabecalhos.inDocumento_Numero
