SELECT
    tbMeiLiquidacao.byCodigo,
    tbMeiLiquidacao.teDescricao,
    tbMeiLiquidacao.loFinanceira,
    tbMeiLiquidacao.loWeb_Ativo
FROM tbMeiLiquidacao
WHERE tbMeiLiquidacao.byCodigo > 0
    @byCodigo
    @loFinanceira
    @loWeb_Ativo
ORDER BY tbMeiLiquidacao.byCodigo
