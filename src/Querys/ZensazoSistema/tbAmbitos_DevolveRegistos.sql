SELECT @paginado,
    tbAmbitos.inCodigo,
    ISNULL(tbAmbitos.teDescricao, '') teDescricao
FROM tbAmbitos
WHERE 1 = 1 @inCodigo @teDescricao
