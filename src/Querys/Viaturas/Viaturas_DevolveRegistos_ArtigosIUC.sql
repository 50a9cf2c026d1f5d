SELECT
    tbViaturas_Cilindradas.inArtigo_IUC,
    ISNULL(tbViaturas_Cilindradas.teDescricao, '') teCilindrada,
    ISNULL(tbArtigos.teReferencia, '') teReferencia,
    ISNULL(tbArtigos.teDesignacao, '') teDesignacao,
    ISNULL(tbArtigos.moPreco_Venda, 0) moPreco_Venda
FROM tbViaturas_Cilindradas
    INNER JOIN tbArtigos ON tbArtigos.inNumero = tbViaturas_Cilindradas.inArtigo_IUC
WHERE 1 = 1 @inArtigoIUC @cilindrada
