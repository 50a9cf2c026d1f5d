SELECT
    tbWeb_TipoDocumento.inId,
    ISNULL(tbWeb_TipoDocumento.teDesignacao, '') teDesignacao,
    ISNULL(tbWeb_TipoDocumento.teObservacao, '') teObservacao,
    ISNULL(tbWeb_TipoDocumento.teUtilizadorCriacao, '') teUtilizadorCriacao,
    ISNULL(tbWeb_TipoDocumento.dhDataCriacao, '1980-01-01') dhDataCriacao,
    ISNULL(tbWeb_TipoDocumento.teUtilizadorAlteracao, '') teUtilizadorAlteracao,
    ISNULL(tbWeb_TipoDocumento.dhDataAlteracao, '1980-01-01') dhDataAlteracao
FROM tbWeb_TipoDocumento
WHERE 1=1 @inId @teDesignacao
ORDER BY tbWeb_TipoDocumento.inId
