SELECT
    tbVendas_Cabecalhos.inDocumento_Numero,
    tbVendas_Cabecalhos.teDocumento_Tipo,
    tbVendas_Cabecalhos.dhData_Emissao,
    ISNULL(tbVendas_Cabecalhos.teProcesso, '') teProcesso,
    ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
    ISNULL(tbVendas_Cabecalhos.inEstado, 0) inEstado,
    ISNULL(tbVendas_Cabecalhos.teQuilometros, '') teQuilometros,
    ISNULL(tbVendas_Cabecalhos.moTotal_Liquido, 0) moTotal_Liquido
FROM tbVendas_Cabecalhos
WHERE ISNULL(tbVendas_Cabecalhos.teProcesso, '') <> '' @teDocumentoTipo @teEstados @teProcesso @dataInicio @dataFim
