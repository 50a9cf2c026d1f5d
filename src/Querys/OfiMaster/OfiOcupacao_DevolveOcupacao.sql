SELECT
    inCodigo,
    ISNULL(teDescricao, '') teDescricao,
    ISNULL(teCor, '') teCor,
    ISNULL(webOrdem, 0) webOrdem
FROM tbOcupacoes
