SELECT
    tbCCCliLinhas.teCabTipo,
    tbCCCliLinhas.inCabNumero,
    tbCCCliLinhas.inLinha,
    tbCCCliLinhas.teDocTipo,
    tbCCCliLinhas.inDocNumero,
    tbCCCliLinhas.moValor
FROM tbCCCliLinhas
WHERE 1=1
    @inDocNumero
    @teDocTipo
ORDER BY tbCCCliLinhas.inLinha
