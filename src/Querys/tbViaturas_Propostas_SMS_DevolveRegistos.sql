SELECT
    @paginado,
    tbViaturas_Propostas_SMS.inCodigo,
    ISNULL(tbViaturas_Propostas_SMS.inMotivo, 0) inMotivo,
    ISNULL(tbViaturas_Propostas_SMS.teMensagem, '') teMensagem
FROM tbViaturas_Propostas_SMS
WHERE 1=1 @inCodigo @inMotivo

