SELECT
    tbArtigos_Associados.inArtigo,
    tbArtigos_Associados.inArtigo_Associado,
    tbArtigos_Associados.nuQuantidade,
    ISNULL(tbArtigos.teReferencia, '') teReferencia,
    ISNULL(tbArtigos.teDesignacao, '') teDesignacao
FROM tbArtigos_Associados
    LEFT JOIN tbArtigos ON tbArtigos.inNumero = tbArtigos_Associados.inArtigo_Associado
WHERE 1=1
    @inArtigo
ORDER BY tbArtigos_Associados.inArtigo_Associado
