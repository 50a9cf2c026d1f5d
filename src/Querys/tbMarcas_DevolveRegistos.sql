SELECT
    ISNULL(inCodigo, 0) inCodigo,
    ISNULL(teDescricao, '') teDescricao,
    ISNULL(loWeb, 0) loWeb,
    ISNULL(inTecdoc, 0) inTecdoc,
    ISNULL(inOrdem, 0) inOrdem,
    @paginado
FROM tbMarcas
WHERE teDescricao != ''
