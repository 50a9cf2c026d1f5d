SELECT
    tbArtigos_Caracteristicas.inArtigo,
    tbArtigos_Caracteristicas.teDescricao,
    tbArtigos_Caracteristicas.inNumero
FROM tbArtigos_Caracteristicas
WHERE 1=1
    @inNumero
    @inArtigo
    @teDescricao
ORDER BY tbArtigos_Caracteristicas.inNumero
