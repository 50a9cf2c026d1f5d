SELECT
    inCodigo,
    inFuncionario,
    inDocumento_Numero,
    inArtigo,
    inOperacao,
    dhInicio,
    dhFim,
    nuTempo,
    inIntegracao,
    teDocumento_Tipo,
    loServico_Linha,
    inMotivo_Ocupacao
FROM tbTempos
WHERE inCodigo > 0
    @operador
    @tipoDocumento
    @numeroDocumento
    @nuTempo
    @dataInicio
    @dataFim
ORDER BY dhInicio
