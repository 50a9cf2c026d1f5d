SELECT
    @paginado,
    tbAvaliacoes.inCodigo,
    tbAvaliacoes.teDescricao
FROM tbAvaliacoes
WHERE 1=1
    @inCodigo
    @teDescricao
