SELECT tbFiliais_Objetivos.*
FROM tbFiliais_Objetivos
WHERE tbFiliais_Objetivos.inCodigo > 0 @inCodigo
ORDER BY tbFiliais_Objetivos.inAno, tbFiliais_Objetivos.inMes
