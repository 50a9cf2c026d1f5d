SELECT ISNULL(SUM(tbVendas_Linhas.moPreco_Total_Descontado + tbVendas_Linhas.moIva_Unitario_Valor * tbVendas_Linhas.nuQuantidade), 0) AS VendasComIva
      ,ISNULL(SUM(tbVendas_Linhas.moPreco_Total_Descontado), 0) AS VendasSemIva
      ,(SELECT ISNULL(SUM(moCredito), 0) FROM tbCCCliHistorico
         WHERE dhData_Liquidacao >= @CampoDataInicial AND dhData_Liquidacao <= @CampoDataFinal) AS ValorRecebido
FROM tbVendas_Linhas
WHERE tbVendas_Linhas.dhData >= @CampoDataInicial
  AND tbVendas_Linhas.dhData <= @CampoDataFinal
  @CampoDocumentos
