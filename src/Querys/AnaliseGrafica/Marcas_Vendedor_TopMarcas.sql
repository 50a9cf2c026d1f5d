SELECT TOP 10
    tbMarcas.inCodigo Codigo,
    ISNULL(MAX(tbMarcas.teDescricao), '') Descricao,
    ISNULL(SUM(tbVendas_Linhas.moPreco_Total_Descontado), 0) Total
FROM tbVendas_Linhas
    INNER JOIN tbArtigos ON tbVendas_Linhas.inArtigo = tbArtigos.inNumero
    INNER JOIN tbMarcas ON tbArtigos.inMarca = tbMarcas.inCodigo
WHERE YEAR(tbVendas_Linhas.dhData) = YEAR(GETDATE()) @byVendedor
GROUP BY tbMarcas.inCodigo
ORDER BY Total DESC
