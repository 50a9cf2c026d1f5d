SELECT DISTINCT
    tbWeb_Viaturas.inRegisto,
    ISNULL(tbWeb_Viaturas.teMatricula, '') teMatricula,
    ISNULL(tbWeb_Viaturas.dhDataSaida, CAST('1980-01-01' AS datetime)) dhDataSaida,
    ISNULL(tbWeb_Viaturas.dhDataEntrada, CAST('1980-01-01' AS datetime)) dhDataEntrada,
    ISNULL(tbWeb_Viaturas.byOperador, 0) byOperador,
    ISNULL(tbWeb_Viaturas.teOperador, '') teOperador,
    ISNULL(tbWeb_Viaturas.inTempo, 0) inTempo,
    ISNULL(tbWeb_Viaturas.inKmInicio, 0) inKmInicio,
    ISNULL(tbWeb_Viaturas.inKmFim, 0) inKmFim,
    ISNULL(tbWeb_Viaturas.byFilial, 0) byFilial,
    ISNULL(tbWeb_Viaturas.teObservacoes_Iniciais, '') teObservacoes_Iniciais,
    ISNULL(tbWeb_Viaturas.teObservacoes_Finais, '') teObservacoes_Finais,
    ISNULL(tbWeb_Viaturas.teObservacoes_Resumo, '') teObservacoes_Resumo
FROM tbWeb_Viaturas
    INNER JOIN tbWeb_Viaturas_Documentos ON tbWeb_Viaturas_Documentos.byRegisto_Viatura = tbWeb_Viaturas.inRegisto
    INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero = tbWeb_Viaturas_Documentos.inDocumento_Numero
        AND tbVendas_Cabecalhos.teDocumento_Tipo = tbWeb_Viaturas_Documentos.teDocumento_Tipo
WHERE ISNULL(tbWeb_Viaturas.inKmFim, 0) = 0 @filial @rota
ORDER BY tbWeb_Viaturas.inRegisto DESC
