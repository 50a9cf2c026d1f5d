SELECT
    tbArtigos.teReferencia Referencia,
    tbMarcas.inTecDoc IdMarca,
    ISNULL(tbMarcas.inOrdem, 0) Ordem
FROM tbArtigos
    INNER JOIN tbMarcas ON tbMarcas.inCodigo = tbArtigos.inMarca
WHERE 1 = 1
