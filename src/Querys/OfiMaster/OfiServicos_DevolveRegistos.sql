SELECT
    tbVendas_Cabecalhos.inDocumento_Numero,
    tbVendas_Cabecalhos.teDocumento_Tipo,
    ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
    ISNULL(tbVendas_Cabecalhos.teProcesso, '') teProcesso,
    ISNULL(tbVendas_Cabecalhos.inEstado, 0) inEstado,
    ISNULL(tbVendas_Cabecalhos.byFilial, 0) byFilial,
    tbVendas_Cabecalhos.dhData_Emissao
FROM tbVendas_Cabecalhos
WHERE ISNULL(tbVendas_Cabecalhos.loLiquidado, 0) = 0 @documentos @filial
ORDER BY tbVendas_Cabecalhos.dhData_Emissao
