SELECT @paginado,
    tbArtigos.inNumero,
    ISNULL(tbArtigos.teReferencia, '') teReferencia,
    ISNULL(tbArtigos.teDesignacao, '') teDesignacao,
    ISNULL(tbArtigos.moPreco_Venda, 0) moPreco_Venda,
    ISNULL(tbArtigos.nuStock_Real, 0) nuStock_Real,
    ISNULL(tbViaturas.teMatricula, '') teMatricula,
    ISNULL(tbViaturas.inMarca, 0) inMarca,
    ISNULL(tbViaturas.inModelo, 0) inModelo
FROM tbArtigos
    LEFT JOIN tbViaturas ON tbViaturas.inArtigo = tbArtigos.inNumero
WHERE (tbViaturas.inArtigo IS NOT NULL @inArtigoDiversos) @stock @Referencia @inArtigoPesq @inMarca @inModelo
ORDER BY tbArtigos.inNumero
