SELECT
    tbArtigos_Relacionados.inArtigo inArtigo,
    tbArtigos_Relacionados.inArtigo_Relacionado,
    ISNULL(tbArtigos.teReferencia, '') teReferencia,
    ISNULL(tbArtigos.teDesignacao, '') teDesignacao
FROM tbArtigos_Relacionados
    LEFT JOIN tbArtigos ON tbArtigos.inNumero = tbArtigos_Relacionados.inArtigo_Relacionado
WHERE 1=1
    @inArtigo
ORDER BY tbArtigos_Relacionados.inArtigo_Relacionado
