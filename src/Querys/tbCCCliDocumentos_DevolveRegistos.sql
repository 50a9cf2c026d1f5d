SELECT
    tbCCCliDocumentos.inNumerador,
    tbCCCliDocumentos.teCodigo,
    tbCCCliDocumentos.teFiliais_Numeradores,
    tbCCCliDocumentos.teNumExterno,
    tbCCCliDocumentos.teDescricao
FROM tbCCCliDocumentos
WHERE 1=1
    @teCodigo
ORDER BY tbCCCliDocumentos.inOrdem, tbCCCliDocumentos.teCodigo
