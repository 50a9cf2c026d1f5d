SELECT
    tbArtigos.teReferencia_Terceira Referencia,
    ISNULL(MarcaPedida.inTecDoc, 0) IdMarca,
    Equivalentes.IdArtigo,
    Equivalentes.ReferenciaEquivalente,
    Equivalentes.Designacao,
    Equivalentes.IdMarcaEquivalente,
    Equivalentes.MarcaEquivalente,
    Equivalentes.Preco,
    Equivalentes.StockTotal,
    Equivalentes.StockArmazem
FROM tbArtigos
    LEFT JOIN tbMarcas MarcaPedida ON MarcaPedida.inCodigo = tbArtigos.inMarca
    INNER JOIN (
        SELECT
            MAX(tbArtigos.inNumero) Artigo,
            ArtigosEquivalentes.inNumero IdArtigo,
            ISNULL(ArtigosEquivalentes.teReferencia_Terceira, '') ReferenciaEquivalente,
            ISNULL(ArtigosEquivalentes.teDesignacao, '') Designacao,
            ISNULL(MarcasEquivalentes.inTecDoc, 0) IdMarcaEquivalente,
            ISNULL(ArtigosEquivalentes.teMarca_Descricao, '') MarcaEquivalente,
            ISNULL(ArtigosEquivalentes.moPreco_Venda, 0) Preco,
            ISNULL(StockTotal.Stock, 0) StockTotal,
            ISNULL(tbStocks.nuStock, 0) StockArmazem
        FROM tbArtigos
            INNER JOIN tbMarcas MarcaArtigoTecdoc ON MarcaArtigoTecdoc.inCodigo = tbArtigos.inMarca
            INNER JOIN tbEquivalencias_Internas ON tbEquivalencias_Internas.inArtigo = tbArtigos.inNumero
            INNER JOIN tbArtigos ArtigosEquivalentes ON ArtigosEquivalentes.inNumero = tbEquivalencias_Internas.inComponente
            INNER JOIN tbMarcas MarcasEquivalentes ON MarcasEquivalentes.inCodigo = ArtigosEquivalentes.inMarca
            LEFT JOIN (SELECT tbStocks.inArtigo, SUM(tbStocks.nuStock) Stock FROM tbStocks GROUP BY tbStocks.inArtigo) StockTotal
                ON StockTotal.inArtigo = ArtigosEquivalentes.inNumero
            LEFT JOIN tbStocks ON tbStocks.inArtigo = ArtigosEquivalentes.inNumero AND tbStocks.byArmazem = @byArmazem
        WHERE 1 = 1
