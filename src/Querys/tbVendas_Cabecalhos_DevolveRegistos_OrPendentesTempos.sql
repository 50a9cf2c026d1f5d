SELECT DISTINCT
    tbVendas_Cabecalhos.teDocumento_Tipo,
    tbVendas_Cabecalhos.inDocumento_Numero,
    ISNULL(tbVendas_Cabecalhos.teProcesso, '') teProcesso,
    ISNULL(tbViaturas.teMarca, '') teMarca,
    ISNULL(tbViaturas.teModelo, '') teModelo,
    ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
    ISNULL(tbVendas_Cabecalhos.inEstado, 0) inEstado,
    ISNULL(tbVendas_Cabecalhos.byFilial, 0) byFilial,
    ISNULL(tbVendas_Cabecalhos.dhData_Inicio, '1980-01-01') dhData_Inicio,
    ISNULL(tbVendas_Cabecalhos.dhData_Prevista_Entrega, '1980-01-01') dhData_Prevista_Entrega
FROM tbVendas_Cabecalhos
    LEFT JOIN tbViaturas ON tbViaturas.teMatricula = tbVendas_Cabecalhos.teProcesso
    LEFT JOIN tbFuncionarios_Tarefas Tarefas ON Tarefas.teDocumento_Tipo = tbVendas_Cabecalhos.teDocumento_Tipo AND Tarefas.inDocumento_Numero = tbVendas_Cabecalhos.inDocumento_Numero
WHERE tbVendas_Cabecalhos.inDocumento_Numero > 0
    @teDocumentoTipo
    @teEstados
    @pesquisa
    @filial
    @dhData
    @funcionario
ORDER BY dhData_Inicio, tbVendas_Cabecalhos.inDocumento_Numero
