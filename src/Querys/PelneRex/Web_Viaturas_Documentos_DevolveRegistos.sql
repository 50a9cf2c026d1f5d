SELECT
    tbWeb_Viaturas_Documentos.inCodigo,
    ISNULL(tbWeb_Viaturas_Documentos.byRegisto_Viatura, 0) byRegisto_Viatura,
    ISNULL(tbWeb_Viaturas_Documentos.inDocumento_Numero, 0) inDocumento_Numero,
    ISNULL(tbWeb_Viaturas_Documentos.teDocumento_Tipo, '') teDocumento_Tipo,
    ISNULL(tbWeb_Viaturas_Documentos.teMatricula_Transbordo, '') teMatricula_Transbordo
FROM tbWeb_Viaturas_Documentos
WHERE 1 = 1 @inCodigo @byRegisto_Viatura
ORDER BY tbWeb_Viaturas_Documentos.inCodigo
