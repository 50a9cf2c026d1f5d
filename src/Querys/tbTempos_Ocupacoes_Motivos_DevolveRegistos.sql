SELECT
    tbTempos_Ocupacoes_Motivos.inCodigo,
    tbTempos_Ocupacoes_Motivos.inOcupacao,
    tbTempos_Ocupacoes_Motivos.teDescricao
FROM tbTempos_Ocupacoes_Motivos
WHERE tbTempos_Ocupacoes_Motivos.inCodigo > 0
    @inOcupacao
ORDER BY tbTempos_Ocupacoes_Motivos.inCodigo
