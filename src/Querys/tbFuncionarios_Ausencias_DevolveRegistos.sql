SELECT tbFuncionarios_Ausencias.*, @paginado
FROM tbFuncionarios_Ausencias
WHERE tbFuncionarios_Ausencias.inCodigo > 0 @inCodigo @inFuncionario @inMotivo @datas @loAprovado @loRejeitado
ORDER BY tbFuncionarios_Ausencias.dhData_Inicio, tbFuncionarios_Ausencias.inCodigo
