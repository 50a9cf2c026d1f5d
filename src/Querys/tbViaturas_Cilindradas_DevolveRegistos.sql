SELECT tbViaturas_Cilindradas.*
FROM tbViaturas_Cilindradas
WHERE 1 = 1 @inCodigo @teDescricao @inArtigo
ORDER BY tbViaturas_Cilindradas.inCodigo
