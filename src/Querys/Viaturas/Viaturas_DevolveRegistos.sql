SELECT @paginado,
    tbViaturas.inCodigo,
    ISNULL(tbViaturas.teMatricula, '') teMatricula,
    ISNULL(tbViaturas.inEstado, 0) inEstado,
    ISNULL(tbViaturas.inArtigo, 0) inArtigo,
    ISNULL(tbViaturas.inMarca, 0) inMarca,
    ISNULL(tbViaturas.teMarca, '') teMarca,
    ISNULL(tbViaturas.inModelo, 0) inModelo,
    ISNULL(tbViaturas.teModelo, '') teModelo,
    ISNULL(tbViaturas.teChassi, '') teChassi,
    ISNULL(tbViaturas.teCilindrada, '') teCilindrada,
    ISNULL(tbViaturas.teTipo, '') teTipo,
    ISNULL(tbViaturas.teCombustivel, '') teCombustivel,
    ISNULL(tbViaturas.byFilial, 0) byFilial,
    ISNULL(tbArtigos.moPreco_Venda, 0) moPreco_Venda,
    ISNULL(tbArtigos.nuStock_Real, 0) nuStock_Real
FROM tbViaturas
    LEFT JOIN tbArtigos ON tbArtigos.inNumero = tbViaturas.inArtigo
WHERE 1 = 1 @byEstado @teMatricula @stock @inArtigo @inMarca @inModelo @teChassi @teCilindrada @teTipo @teCombustivel @moFiltroPreco @byFilial
ORDER BY tbViaturas.inCodigo
