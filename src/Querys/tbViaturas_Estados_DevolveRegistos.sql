SELECT
    tbViaturas_Estados.inCodigo,
    ISNULL(tbViaturas_Estados.teDesignacao, '') teDesignacao
FROM tbViaturas_Estados
WHERE 1=1 @inCodigo @teDesignacao
ORDER BY tbViaturas_Estados.inCodigo
