SELECT @paginado,
    tbArtigos.inNumero,
    ISNULL(tbArtigos.teReferencia, '') teReferencia,
    ISNULL(tbArtigos.teDesignacao, '') teDesignacao,
    ISNULL(tbArtigos.moPreco_Venda, 0) moPreco_Venda
FROM tbArtigos
WHERE ISNULL(tbArtigos.loInactivo, 0) = 0 @teReferencia
