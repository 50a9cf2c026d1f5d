SELECT
    inCodigo,
    teCodigo,
    teDescricao
FROM tbMotivos_Isencao_IVA
WHERE inCodigo > 0
