SELECT
    @paginado,
    tbViaturas_Situacao.inCodigo,
    ISNULL(tbViaturas_Situacao.teDesignacao, '') teDesignacao
FROM tbViaturas_Situacao
WHERE 1=1 @inCodigo @teDesignacao

