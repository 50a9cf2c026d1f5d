SELECT
    tbWeb_Viaturas_Documentos_Temp.inCodigo,
    ISNULL(tbWeb_Viaturas_Documentos_Temp.teMatricula, '') teMatricula,
    ISNULL(tbWeb_Viaturas_Documentos_Temp.byOperador, 0) byOperador,
    ISNULL(tbWeb_Viaturas_Documentos_Temp.inDocumento_Numero, 0) inDocumento_Numero,
    ISNULL(tbWeb_Viaturas_Documentos_Temp.teDocumento_Tipo, '') teDocumento_Tipo,
    ISNULL(tbWeb_Viaturas_Documentos_Temp.dhData_Criacao, CAST('1980-01-01' AS datetime)) dhData_Criacao
FROM tbWeb_Viaturas_Documentos_Temp
WHERE 1 = 1 @inCodigo @byOperador @inDocumento_Numero @teDocumento_Tipo @dhData_Criacao
ORDER BY tbWeb_Viaturas_Documentos_Temp.inCodigo
