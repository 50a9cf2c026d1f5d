SELECT
    tbMarcas_Descontos.teCodigo,
    tbMarcas_Descontos.inMarca,
    tbMarcas_Descontos.nuDesconto,
    ISNULL(tbMarcas.teDescricao, '') teMarca,
    @paginado
FROM tbMarcas_Descontos
    LEFT JOIN tbMarcas ON tbMarcas.inCodigo = tbMarcas_Descontos.inMarca
WHERE tbMarcas_Descontos.teCodigo != ''
    @teCodigo
    @inMarca
