SELECT
    @paginado,
    tbCodigos_Postais.teDescricao,
    tbCodigos_Postais.teImportacao,
    tbCodigos_Postais.inCodigo
FROM tbCodigos_Postais
WHERE 1=1
    @inCodigo
    @teDescricao
