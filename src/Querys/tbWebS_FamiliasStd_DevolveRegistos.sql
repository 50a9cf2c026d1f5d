SELECT
    @paginado,
    tbWebS_FamiliasStd.inCodigo,
    ISNULL(tbWebS_FamiliasStd.teCodigo, '') teCodigo,
    ISNULL(tbWebS_FamiliasStd.teDescricao, '') teDescricao,
    ISNULL(tbWebS_FamiliasStd.teUtilizador, '') teUtilizador,
    ISNULL(tbWebS_FamiliasStd.dhData, '1980-01-01') dhData
FROM tbWebS_FamiliasStd
WHERE 1=1 @inCodigo @teDescricao @teCodigo @teUtilizador
ORDER BY tbWebS_FamiliasStd.teDescricao
