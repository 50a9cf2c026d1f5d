SELECT MONTH(tbVendas_Linhas.dhData) AS MesNumero
      ,CASE MONTH(tbVendas_Linhas.dhData)
            WHEN 1 THEN 'Janeiro' WHEN 2 THEN 'Fevereiro' WHEN 3 THEN 'Março' WHEN 4 THEN 'Abril'
            WHEN 5 THEN 'Maio' WHEN 6 THEN 'Junho' WHEN 7 THEN 'Julho' WHEN 8 THEN 'Agosto'
            WHEN 9 THEN 'Setembro' WHEN 10 THEN 'Outubro' WHEN 11 THEN 'Novembro' ELSE 'Dezembro' END AS Mes
      ,CAST(SUM(CASE WHEN YEAR(tbVendas_Linhas.dhData) = YEAR(GETDATE()) AND tbVendas_Linhas.nuQuantidade > 0 THEN tbVendas_Linhas.moPreco_Total_Descontado ELSE 0 END) AS decimal(18,4)) AS VendasAno
      ,CAST(SUM(CASE WHEN YEAR(tbVendas_Linhas.dhData) = YEAR(GETDATE()) - 1 AND tbVendas_Linhas.nuQuantidade > 0 THEN tbVendas_Linhas.moPreco_Total_Descontado ELSE 0 END) AS decimal(18,4)) AS VendasAnoAnterior
      ,CAST(SUM(CASE WHEN YEAR(tbVendas_Linhas.dhData) = YEAR(GETDATE()) AND tbVendas_Linhas.nuQuantidade < 0 THEN -tbVendas_Linhas.moPreco_Total_Descontado ELSE 0 END) AS decimal(18,4)) AS CreditosAno
      ,CAST(SUM(CASE WHEN YEAR(tbVendas_Linhas.dhData) = YEAR(GETDATE()) - 1 AND tbVendas_Linhas.nuQuantidade < 0 THEN -tbVendas_Linhas.moPreco_Total_Descontado ELSE 0 END) AS decimal(18,4)) AS CreditosAnoAnterior
      ,CAST(SUM(CASE WHEN YEAR(tbVendas_Linhas.dhData) = YEAR(GETDATE()) THEN tbVendas_Linhas.moPreco_Total_Descontado ELSE 0 END) AS decimal(18,4)) AS TotalAno
      ,CAST(SUM(CASE WHEN YEAR(tbVendas_Linhas.dhData) = YEAR(GETDATE()) - 1 THEN tbVendas_Linhas.moPreco_Total_Descontado ELSE 0 END) AS decimal(18,4)) AS TotalAnoAnterior
FROM tbVendas_Linhas
WHERE tbVendas_Linhas.inArtigo = @idArtigo
  AND YEAR(tbVendas_Linhas.dhData) >= YEAR(GETDATE()) - 1
GROUP BY MONTH(tbVendas_Linhas.dhData)
ORDER BY MesNumero
