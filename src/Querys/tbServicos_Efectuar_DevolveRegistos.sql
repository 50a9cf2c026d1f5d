SELECT
    tbServicos_Efectuar.inCodigo,
    tbServicos_Efectuar.teDesignacao,
    tbServicos_Efectuar.inOrdem,
    tbServicos_Efectuar.inGrupo,
    tbServicos_Efectuar.loAlterado
FROM tbServicos_Efectuar
WHERE tbServicos_Efectuar.inCodigo > 0
    @inCodigo
    @inGrupo
    @teDesignacao
ORDER BY tbServicos_Efectuar.inOrdem, tbServicos_Efectuar.inCodigo
