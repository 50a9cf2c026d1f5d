SELECT
    tbCCOutDocumentos.inNumerador,
    tbCCOutDocumentos.teCodigo,
    tbCCOutDocumentos.teFiliais_Numeradores,
    tbCCOutDocumentos.teNumExterno,
    tbCCOutDocumentos.teDescricao
FROM tbCCOutDocumentos
WHERE 1=1
    @teCodigo
    @teDescricao
ORDER BY tbCCOutDocumentos.teCodigo
