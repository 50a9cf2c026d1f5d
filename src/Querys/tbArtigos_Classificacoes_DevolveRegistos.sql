SELECT
    @paginado,
    tbArtigos_Classificacoes.inCodigo,
    tbArtigos_Classificacoes.teDesignacao
FROM tbArtigos_Classificacoes
WHERE 1=1
    @inCodigo
    @teDesignacao
