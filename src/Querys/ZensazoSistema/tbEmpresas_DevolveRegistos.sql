SELECT @paginado,
    tbEmpresas.byCodigo,
    ISNULL(tbEmpresas.teDesignacao_Primeira, '') teDesignacao_Primeira,
    ISNULL(tbEmpresas.teDesignacao_Segunda, '') teDesignacao_Segunda,
    ISNULL(tbEmpresas.teContribuinte, '') teContribuinte
FROM tbEmpresas
WHERE 1 = 1 @byCodigo @teDesignacao_Primeira
