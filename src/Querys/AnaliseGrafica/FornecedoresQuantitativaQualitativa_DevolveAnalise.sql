SELECT
    tbCompras_Linhas.teReferencia Referencia,
    ISNULL(MAX(tbCompras_Linhas.teDescricao), '') Descricao,
    ISNULL(SUM(tbCompras_Linhas.@campo), 0) Valor
FROM tbCompras_Linhas
WHERE tbCompras_Linhas.inArtigo > 0 @filtroPeloCliente
GROUP BY tbCompras_Linhas.teReferencia
ORDER BY @ordenacao @tipoOrdenacao
