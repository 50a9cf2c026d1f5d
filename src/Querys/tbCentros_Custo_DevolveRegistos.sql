SELECT
    tbCentros_Custo.inCodigo,
    tbCentros_Custo.teDescricao
FROM tbCentros_Custo
WHERE 1=1
