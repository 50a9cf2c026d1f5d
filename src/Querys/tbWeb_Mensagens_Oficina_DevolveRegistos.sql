SELECT
    @paginado,
    tbWeb_Mensagens_Oficina.inCodigo,
    ISNULL(tbWeb_Mensagens_Oficina.inCliente, 0) inCliente,
    ISNULL(tbWeb_Mensagens_Oficina.inDocumento_Numero, 0) inDocumento_Numero,
    ISNULL(tbWeb_Mensagens_Oficina.teDocumento_Tipo, '') teDocumento_Tipo,
    ISNULL(tbWeb_Mensagens_Oficina.dhData, '1980-01-01') dhData,
    ISNULL(tbWeb_Mensagens_Oficina.byOperador, 0) byOperador,
    ISNULL(tbWeb_Mensagens_Oficina.teMensagem_Assunto, '') teMensagem_Assunto,
    ISNULL(tbWeb_Mensagens_Oficina.teMensagem, '') teMensagem,
    ISNULL(tbWeb_Mensagens_Oficina.inTipo, 0) inTipo,
    ISNULL(tbWeb_Mensagens_Oficina.loLida, 0) loLida,
    ISNULL(tbWeb_Mensagens_Oficina.loAceite, 0) loAceite
FROM tbWeb_Mensagens_Oficina
WHERE 1=1 @inCodigo @inCliente @inDocumento_Numero @teDocumento_Tipo @loLida
ORDER BY tbWeb_Mensagens_Oficina.dhData DESC, tbWeb_Mensagens_Oficina.inCodigo DESC
