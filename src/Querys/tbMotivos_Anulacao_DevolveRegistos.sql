SELECT
    tbMotivos_Anulacao.inCodigo,
    tbMotivos_Anulacao.teDescricao
FROM tbMotivos_Anulacao
WHERE tbMotivos_Anulacao.inCodigo > 0
    @inCodigo
    @teDescricao
ORDER BY tbMotivos_Anulacao.inCodigo
