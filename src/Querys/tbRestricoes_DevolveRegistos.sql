SELECT
    tbRestricoes.inCodigo,
    tbRestricoes.byTipo,
    tbRestricoes.teEntidade_Tipo,
    tbRestricoes.inEntidade,
    tbRestricoes.loSuspenso,
    tbRestricoes.loCredito,
    tbRestricoes.byCondicao_Pagamento,
    tbRestricoes.moLimite_Dinheiro,
    tbRestricoes.inLimite_Dias
FROM tbRestricoes
WHERE tbRestricoes.inCodigo > 0
    @inCodigo
    @inEntidade
    @byTipo
    @teEntidade_Tipo
