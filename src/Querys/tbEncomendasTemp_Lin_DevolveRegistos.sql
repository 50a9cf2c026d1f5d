SELECT IdEncomendasTemp_Cab, IdLinha, IdProduto, IdProdutoAssociado, Referencia, Designacao, IdArmazem
      ,Quantidade, PrecoUni, PrecoUniDescontado, PrecoUniComIva
      ,DscCliente, TotalDscClienteUni, TotalDscCliente
      ,DscPrimeiro, TotalPrimeiroDscUni, TotalPrimeiroDsc
      ,DscSegundo, TotalDscSegundoUni, TotalDscSegundo
      ,DscTerceiro, TotalDscTerceiroUni, TotalDscTerceiro
      ,DscQuarto, TotalDscQuartoUni, TotalDscQuarto
      ,DscQuinto, TotalDscQuintoUni, TotalDscQuinto
      ,TotalIliquido, PercentagemDescontosLin, PercentagemDescontosTot, TotalDescontos, TotalLiquido
      ,TaxaIva, TotalIvaUn, TotalIva, Total
      ,Matricula, Peso, Referencia2, Diversos, PrecoCompra, DescCompra
FROM tbEncomendasTemp_Lin
WHERE IdEncomendasTemp_Cab > 0
 @IdCabecalho
 @IdLinha
ORDER BY IdEncomendasTemp_Cab, IdLinha
