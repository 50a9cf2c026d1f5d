SELECT
    tbViaturas_Cilindradas.inArtigo,
    ISNULL(tbViaturas_Cilindradas.teDescricao, '') teCilindrada,
    ISNULL(tbArtigos.teReferencia, '') teReferencia,
    ISNULL(tbArtigos.teDesignacao, '') teDesignacao,
    ISNULL(tbArtigos.moPreco_Venda, 0) moPreco_Venda
FROM tbViaturas_Cilindradas
    INNER JOIN tbArtigos ON tbArtigos.inNumero = tbViaturas_Cilindradas.inArtigo
WHERE 1 = 1 @inArtigoISV @cilindrada
