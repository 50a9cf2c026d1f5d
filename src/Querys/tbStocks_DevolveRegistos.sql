SELECT
    tbStocks.inArtigo,
    tbStocks.byArmazem,
    tbStocks.nuStock,
    tbStocks.nuRequisicoes,
    tbStocks.nuFalta,
    tbStocks.nuPedidos,
    tbStocks.nuEncomendas,
    tbStocks.nuStock_Transito,
    tbStocks.nuStock_Minimo,
    tbStocks.dhData_Saida,
    tbStocks.nuAcerto_Stock_Real,
    tbStocks.teLocalizacao,
    tbStocks.nuPreEncomendas_Fornecedor_Quantidade,
    tbStocks.inPreEncomendas_Fornecedor_Codigo,
    tbStocks.moPreEncomendas_Fornecedor_Preco,
    tbStocks.nuPreEncomendas_Fornecedor_Desconto,
    tbStocks.tePreEncomendas_Fornecedor_Referencia,
    tbStocks.nuPreEncomendas_Cliente_Quantidade,
    tbStocks.inPreEncomendas_Cliente_Codigo,
    tbStocks.moPreEncomendas_Cliente_Preco,
    tbStocks.nuPreEncomendas_Cliente_Desconto,
    tbStocks.nuStock_Maximo
FROM tbStocks
WHERE tbStocks.inArtigo > 0
    @inArtigo
    @byArmazem
ORDER BY tbStocks.inArtigo, tbStocks.byArmazem
