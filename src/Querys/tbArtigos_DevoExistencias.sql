SELECT ISNULL(SUM(tbArtigos.nuStock_Real), 0) AS Qtd
      ,ISNULL(SUM(tbArtigos.nuStock_Real * tbArtigos.moPreco_Custo), 0) AS PrecoCusto
      ,ISNULL(SUM(tbArtigos.nuStock_Real * tbArtigos.moPreco_Custo_Medio), 0) AS PrecoCustoMedio
      ,COUNT(*) AS Total
FROM tbArtigos
WHERE tbArtigos.nuStock_Real > 0
