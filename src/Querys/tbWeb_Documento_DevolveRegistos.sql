SELECT
    tbWeb_Documento.inId,
    ISNULL(tbWeb_Documento.teDesignacao, '') teDesignacao,
    ISNULL(tbWeb_Documento.teObservacao, '') teObservacao,
    ISNULL(tbWeb_Documento.inFormatoDocumneto, 0) inFormatoDocumneto,
    ISNULL(tbWeb_Documento.inTipoDocumento, 0) inTipoDocumento,
    ISNULL(tbWeb_Documento.teCaminho, '') teCaminho,
    ISNULL(tbWeb_Documento.inFuncionario, 0) inFuncionario,
    ISNULL(tbWeb_Documento.loAtivo, 0) loAtivo,
    ISNULL(tbWeb_Documento.teUtilizadorCriacao, '') teUtilizadorCriacao,
    ISNULL(tbWeb_Documento.dhDataCriacao, '1980-01-01') dhDataCriacao,
    ISNULL(tbWeb_Documento.teUtilizadorAlteracao, '') teUtilizadorAlteracao,
    ISNULL(tbWeb_Documento.dhDataAlteracao, '1980-01-01') dhDataAlteracao
FROM tbWeb_Documento
WHERE 1=1 @inId @teDesignacao
ORDER BY tbWeb_Documento.inId
