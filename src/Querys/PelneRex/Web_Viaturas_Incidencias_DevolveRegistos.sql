SELECT @paginado,
    tbWebViaturas_Incidencias.inRegisto,
    ISNULL(tbWebViaturas_Incidencias.teMatricula, '') teMatricula,
    ISNULL(tbWebViaturas_Incidencias.inMotivo, 0) inMotivo,
    ISNULL(tbWeb_Motivos_Incidecias.teDescricao, '') teMotivo,
    ISNULL(tbWebViaturas_Incidencias.teObservacoes, '') teObservacoes,
    ISNULL(tbWebViaturas_Incidencias.byOperador, 0) byOperador,
    ISNULL(tbWebViaturas_Incidencias.dhData, CAST('1980-01-01' AS datetime)) dhData
FROM tbWebViaturas_Incidencias
    LEFT JOIN tbWeb_Motivos_Incidecias ON tbWeb_Motivos_Incidecias.inRegisto = tbWebViaturas_Incidencias.inMotivo
WHERE 1 = 1 @inRegisto @inMotivo @teMatricula @datas
