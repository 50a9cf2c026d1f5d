SELECT
    tbTipos_Contas.byCodigo,
    tbTipos_Contas.teDescricao,
    @paginado
FROM tbTipos_Contas
WHERE tbTipos_Contas.byCodigo > 0
    @byCodigo
    @teDescricao
ORDER BY tbTipos_Contas.byCodigo
