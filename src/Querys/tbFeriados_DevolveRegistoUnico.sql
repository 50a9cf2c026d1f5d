SELECT tbFeriados.inCodigo, tbFeriados.dhData_Feriado, tbFeriados.teDescricao
FROM tbFeriados
WHERE tbFeriados.inCodigo > 0 @dhData_Feriado
