SELECT
    @paginado,
    inCodigo,
    ISNULL(teDesignacao, '') teDesignacao
FROM tbViaturas_Propostas_SMS_Motivos
WHERE 1=1 @inCodigo

