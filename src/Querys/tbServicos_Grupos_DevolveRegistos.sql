SELECT
    tbServicos_Grupos.inGrupo,
    tbServicos_Grupos.teCodigo,
    tbServicos_Grupos.teDesignacao,
    tbServicos_Grupos.inOrdem
FROM tbServicos_Grupos
WHERE tbServicos_Grupos.inGrupo > 0
    @inGrupo
    @teCodigo
    @teDesignacao
ORDER BY tbServicos_Grupos.inOrdem, tbServicos_Grupos.inGrupo
