SELECT tbArtigos.inNumero
      ,tbArtigos.teReferencia
      ,tbArtigos.teDesignacao
      ,tbArtigos.moPreco_Custo_Medio
      ,tbArtigos.nuStock_Real
      ,tbArtigos.nuStock_Real * tbArtigos.moPreco_Custo_Medio AS Total
      ,COUNT(*) OVER () AS NumeroRegistos
FROM tbArtigos
WHERE tbArtigos.nuStock_Real > 0
ORDER BY Total DESC, tbArtigos.inNumero
