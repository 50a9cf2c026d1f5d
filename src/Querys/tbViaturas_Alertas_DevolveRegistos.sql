SELECT tbViaturas_Alertas.*
FROM tbViaturas_Alertas
WHERE 1 = 1 @teMatricula @teNatureza @inCliente @loActivo
