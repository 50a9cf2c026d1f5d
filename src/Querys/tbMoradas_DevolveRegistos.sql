SELECT
    tbMoradas.inCodigo,
    tbMoradas.inEntidade,
    tbMoradas.teEntidade_Tipo,
    tbMoradas.teMorada,
    tbMoradas.teCodigo_Postal,
    tbMoradas.teLocalidade
FROM tbMoradas
WHERE tbMoradas.inCodigo > 0
    @inEntidade
    @teEntidade_Tipo
ORDER BY tbMoradas.inCodigo
