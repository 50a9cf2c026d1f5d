SELECT tbFuncionarios_Ferias.*
FROM tbFuncionarios_Ferias
LEFT JOIN tbFuncionarios ON tbFuncionarios.byCodigo = tbFuncionarios_Ferias.inFuncionario
WHERE tbFuncionarios_Ferias.inCodigo > 0 AND tbFuncionarios.loInactivo = 0 @inFuncionario @inCodigo @dataIni @dataFim @loAprovado @loRejeitado
ORDER BY tbFuncionarios_Ferias.dhInicio, tbFuncionarios_Ferias.inCodigo @offset
