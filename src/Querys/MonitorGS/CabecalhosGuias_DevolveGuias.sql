SELECT
    tbVendas_Cabecalhos.inDocumento_Numero,
    tbVendas_Cabecalhos.teDocumento_Tipo,
    ISNULL(tbVendas_Cabecalhos.inEstado, 0) inEstado,
    ISNULL(tbVendas_Cabecalhos.inTipo_Servico, 0) inTipo_Servico,
    ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
    ISNULL(tbVendas_Cabecalhos.dhData_Execucao, tbVendas_Cabecalhos.dhData_Emissao) dhData_Execucao,
    ISNULL(tbVendas_Cabecalhos.teExpedicao_Descricao, '') teExpedicao_Descricao,
    ISNULL(tbClientes.teCategoria, '') teCategoria,
    ISNULL(tbOperadores.teNome, '') teOperadorNome,
    (SELECT COUNT(*) FROM tbVendas_Linhas
        WHERE tbVendas_Linhas.inDocumento_Numero = tbVendas_Cabecalhos.inDocumento_Numero
            AND tbVendas_Linhas.teDocumento_Tipo = tbVendas_Cabecalhos.teDocumento_Tipo) TotalPecasRecolher,
    (SELECT COUNT(*) FROM tbVendas_Linhas
        WHERE tbVendas_Linhas.inDocumento_Numero = tbVendas_Cabecalhos.inDocumento_Numero
            AND tbVendas_Linhas.teDocumento_Tipo = tbVendas_Cabecalhos.teDocumento_Tipo
            AND tbVendas_Linhas.loRequisitar = 1) TotalPecasRecolhidas
FROM tbVendas_Cabecalhos
    LEFT JOIN tbClientes ON tbClientes.inCodigo = tbVendas_Cabecalhos.inEntidade
    LEFT JOIN tbOperadores ON tbOperadores.byNumero = tbVendas_Cabecalhos.byOperador
WHERE tbVendas_Cabecalhos.byFilial = @byFilial @documento
ORDER BY tbVendas_Cabecalhos.dhData_Execucao, tbVendas_Cabecalhos.inDocumento_Numero
