SELECT
    tbWeb_Mensagens.inCodigo,
    ISNULL(tbWeb_Mensagens.byOperador_Envio, 0) byOperador_Envio,
    ISNULL(tbWeb_Mensagens.byOperador_Destino, 0) byOperador_Destino,
    ISNULL(tbWeb_Mensagens.teAssunto, '') teAssunto,
    ISNULL(tbWeb_Mensagens.teMensagem, '') teMensagem,
    ISNULL(tbWeb_Mensagens.loLida, 0) loLida,
    ISNULL(tbWeb_Mensagens.dhData, '1980-01-01') dhData,
    ISNULL(tbWeb_Mensagens.dhDataAlarme, '1980-01-01') dhDataAlarme
FROM tbWeb_Mensagens
WHERE 1=1 @inCodigo @byOperador_Envio @byOperador_Destino @loLida
ORDER BY tbWeb_Mensagens.dhData DESC, tbWeb_Mensagens.inCodigo DESC
@offset
