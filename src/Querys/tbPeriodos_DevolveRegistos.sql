SELECT
    tbPeriodos.inCodigo,
    tbPeriodos.inValor,
    tbPeriodos.teDesignacao
FROM tbPeriodos
WHERE tbPeriodos.inCodigo > 0
    @inCodigo
ORDER BY tbPeriodos.inValor
