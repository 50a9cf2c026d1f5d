SELECT
    tbVendas_Guias_Linhas.inGuia_Numero,
    tbVendas_Guias_Linhas.inArtigo,
    ISNULL(tbVendas_Guias_Linhas.teDescricao, '') teDescricao,
    ISNULL(tbVendas_Guias_Linhas.nuQuantidade, 0) nuQuantidade
FROM tbVendas_Guias_Linhas
WHERE tbVendas_Guias_Linhas.inGuia_Numero > 0
    @numeroDocumentos
ORDER BY tbVendas_Guias_Linhas.inGuia_Numero, tbVendas_Guias_Linhas.inCodigo
