SELECT
    inCodigo,
    teDesignacao,
    teDescricao,
    loInterna,
    teCor,
    byProdutividade,
    byPresente,
    webAtivo,
    webOrdem,
    loAlterado,
    loMotivo
FROM tbTempos_Ocupacoes
