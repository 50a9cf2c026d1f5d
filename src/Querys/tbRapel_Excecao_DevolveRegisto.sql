SELECT
    tbRapel_Excecao.inCodigo,
    tbRapel_Excecao.inRapel,
    tbRapel_Excecao.inMarca,
    tbRapel_Excecao.inFamilia,
    tbRapel_Excecao.inSubFamilia,
    tbRapel_Excecao.inArtigo_Grupo
FROM tbRapel_Excecao
WHERE tbRapel_Excecao.inCodigo > 0
    @inCodigo
    @inRapel
ORDER BY tbRapel_Excecao.inCodigo
