SELECT tbFeriados.inCodigo, tbFeriados.dhData_Feriado, tbFeriados.teDescricao
FROM tbFeriados
WHERE tbFeriados.inCodigo > 0 @inCodigo @dhData_Feriado @teDescricao
ORDER BY tbFeriados.dhData_Feriado
