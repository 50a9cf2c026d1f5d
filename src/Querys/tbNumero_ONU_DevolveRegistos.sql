SELECT
    tbNumero_ONU.inArtigo,
    tbNumero_ONU.teCodigo,
    tbNumero_ONU.teDescricao,
    tbNumero_ONU.loAlterado,
    @paginado
FROM tbNumero_ONU
WHERE tbNumero_ONU.inArtigo > 0
    @inArtigo
    @teCodigo
    @teDescricao
