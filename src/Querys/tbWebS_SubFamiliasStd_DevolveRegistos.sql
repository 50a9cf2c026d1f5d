SELECT
    @paginado,
    tbWebS_SubFamiliasStd.inCodigo,
    ISNULL(tbWebS_SubFamiliasStd.inFamiliaStd, 0) inFamiliaStd,
    ISNULL(tbWebS_SubFamiliasStd.teCodigo, '') teCodigo,
    ISNULL(tbWebS_SubFamiliasStd.teDescricao, '') teDescricao,
    ISNULL(tbWebS_SubFamiliasStd.teUtilizador, '') teUtilizador,
    ISNULL(tbWebS_SubFamiliasStd.dhData, '1980-01-01') dhData
FROM tbWebS_SubFamiliasStd
WHERE 1=1 @inCodigo @inFamiliaStd @teDescricao @teCodigo @teUtilizador
ORDER BY tbWebS_SubFamiliasStd.teDescricao
