SELECT
    tbWeb_FormatoDocumento.inId,
    ISNULL(tbWeb_FormatoDocumento.teDesignacao, '') teDesignacao,
    ISNULL(tbWeb_FormatoDocumento.teFormato, '') teFormato,
    ISNULL(tbWeb_FormatoDocumento.teObservacao, '') teObservacao,
    ISNULL(tbWeb_FormatoDocumento.teUtilizadorCriacao, '') teUtilizadorCriacao,
    ISNULL(tbWeb_FormatoDocumento.dhDataCriacao, '1980-01-01') dhDataCriacao,
    ISNULL(tbWeb_FormatoDocumento.teUtilizadorAlteracao, '') teUtilizadorAlteracao,
    ISNULL(tbWeb_FormatoDocumento.dhDataAlteracao, '1980-01-01') dhDataAlteracao
FROM tbWeb_FormatoDocumento
WHERE 1=1 @inId @teDesignacao @teFormato
ORDER BY tbWeb_FormatoDocumento.inId
