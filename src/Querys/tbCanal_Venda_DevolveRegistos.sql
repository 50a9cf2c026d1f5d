SELECT
    tbCanal_Venda.inCodigo,
    tbCanal_Venda.teDescricao
FROM tbCanal_Venda
WHERE 1=1
    @inCodigo
    @teDescricao
