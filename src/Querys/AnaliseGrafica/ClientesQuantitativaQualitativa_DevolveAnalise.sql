SELECT
    tbVendas_Linhas.teReferencia Referencia,
    ISNULL(MAX(tbVendas_Linhas.teDescricao), '') Descricao,
    ISNULL(SUM(tbVendas_Linhas.@campo), 0) Valor
FROM tbVendas_Linhas
WHERE tbVendas_Linhas.inArtigo > 0 @filtroPeloCliente
GROUP BY tbVendas_Linhas.teReferencia
ORDER BY @ordenacao @tipoOrdenacao
