SELECT TOP 10
    tbFamilias.inCodigo Codigo,
    ISNULL(MAX(tbFamilias.teDescricao), '') Descricao,
    ISNULL(SUM(tbVendas_Linhas.moPreco_Total_Descontado), 0) Total
FROM tbVendas_Linhas
    INNER JOIN tbArtigos ON tbVendas_Linhas.inArtigo = tbArtigos.inNumero
    INNER JOIN tbFamilias ON tbArtigos.inFamilia = tbFamilias.inCodigo
WHERE YEAR(tbVendas_Linhas.dhData) = YEAR(GETDATE()) @inEntidade
GROUP BY tbFamilias.inCodigo
ORDER BY Total DESC
