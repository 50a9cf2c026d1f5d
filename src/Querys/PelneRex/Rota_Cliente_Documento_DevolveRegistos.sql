SELECT
    tbVendas_Cabecalhos.inDocumento_Numero,
    tbVendas_Cabecalhos.teDocumento_Tipo,
    ISNULL(tbVendas_Cabecalhos.inEstado, 0) inEstado,
    ISNULL(tbVendas_Cabecalhos.byFilial, 0) byFilial,
    ISNULL(tbVendas_Cabecalhos.inRota, 0) inRota,
    ISNULL(tbVendas_Cabecalhos.inCliente, 0) inCliente,
    ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
    ISNULL(tbVendas_Cabecalhos.teMorada, '') teMorada,
    ISNULL(tbVendas_Cabecalhos.teLocalidade, '') teLocalidade,
    tbVendas_Cabecalhos.dhData_Emissao
FROM tbVendas_Cabecalhos
WHERE 1 = 1 @numeroDocumento @teDocumentoTipo @byFilial @inRota @inEstado @inCliente
ORDER BY tbVendas_Cabecalhos.dhData_Emissao, tbVendas_Cabecalhos.inDocumento_Numero
