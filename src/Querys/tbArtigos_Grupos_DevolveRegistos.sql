SELECT
    @paginado,
    tbArtigos_Grupos.inCodigo,
    tbArtigos_Grupos.teDescricao
FROM tbArtigos_Grupos
WHERE 1=1
    @inCodigo
    @teDescricao
