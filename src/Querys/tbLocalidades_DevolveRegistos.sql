SELECT
    tbLocalidades.inCodigo,
    tbLocalidades.teDescricao,
    tbLocalidades.teConta,
    tbLocalidades.teImportacao,
    @paginado
FROM tbLocalidades
WHERE tbLocalidades.inCodigo > 0
    @inCodigo
    @teDescricao
