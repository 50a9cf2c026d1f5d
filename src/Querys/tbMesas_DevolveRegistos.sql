SELECT
    tbMesas.inCodigo,
    tbMesas.teDescricao,
    tbMesas.inFilial,
    tbMesas.inZona,
    tbMesas.loAtivo
FROM tbMesas
WHERE tbMesas.inCodigo > 0
    @inCodigo
    @teDescricao
    @inFilial
    @inZona
ORDER BY tbMesas.inCodigo
