SELECT
    tbCCForDocumentos.inNumerador,
    tbCCForDocumentos.teCodigo,
    tbCCForDocumentos.teFiliais_Numeradores,
    tbCCForDocumentos.teNumExterno,
    tbCCForDocumentos.teDescricao
FROM tbCCForDocumentos
WHERE 1=1
    @teCodigo
ORDER BY tbCCForDocumentos.teCodigo
