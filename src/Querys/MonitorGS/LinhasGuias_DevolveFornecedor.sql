SELECT DISTINCT SUBSTRING(T1.ReferenciaFornecedor, 0, CAST(CHARINDEX('|', T1.ReferenciaFornecedor) AS INT)) ReferenciaFornecedor FROM (
    SELECT * FROM (
        SELECT
            L.inNumero_Linha NumeroLinha,
            tbVendas_Cabecalhos.teDocumento_Tipo,
            0 byTipo,
            ISNULL(L.nuQuantidade, 0) Quantidade,
            tbVendas_Cabecalhos.inDocumento_Numero,
            ISNULL(tbVendas_Cabecalhos.dhData_Execucao, tbVendas_Cabecalhos.dhData_Emissao) Data,
            ISNULL(L.teReferencia, '') Referencia,
            ISNULL(tbFornecedores.teNome, '') + '|' + ISNULL(L.teReferencia_Fornecedor, '') AS ReferenciaFornecedor,
            ISNULL(L.teDescricao, '') Descricao,
            ISNULL(tbVendas_Cabecalhos.teLocal_Descarga, '') teLocal_Descarga,
            ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
            CAST(ISNULL(L.loRequisitar, 0) AS bit) Recolhida,
            ISNULL(tbVendas_Cabecalhos.meObservacoes, '') meObservacoes,
            ISNULL(L.dhData_Hora, CAST('1980-01-01' AS datetime)) DataRecolha,
            ISNULL(L.inProduzido, 0) OperadorRecolha,
            ISNULL(tbArtigos.teLocalizacao, '') Localizacao,
            ISNULL(tbArtigos.teMarca_Descricao, '') Marca,
            ISNULL(L.inFuncionario, 0) inFuncionario,
            tbClientes.teCategoria,
            ISNULL(tbVendas_Cabecalhos.inTipo_Servico, 0) inTipo_Servico,
            L.meObservacoes Observacao,
            CAST(ISNULL(L.nuSeparados_Quantidade, 0) AS int) nuSeparados_Quantidade,
            ISNULL(L.nuSeparados_Quantidade, 0) SeparadosQuantidade,
            tbArtigos.teReferencia_Segunda ReferenciaSegunda,
            tbVendas_Cabecalhos.teProcesso Matricula,
            CAST(ISNULL(tbFornecedores.loExterno, 0) AS bit) FornecedorExterno
        FROM tbVendas_Linhas L
            INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero = L.inDocumento_Numero
                AND tbVendas_Cabecalhos.teDocumento_Tipo = L.teDocumento_Tipo
            LEFT JOIN tbArtigos ON tbArtigos.inNumero = L.inArtigo
            LEFT JOIN tbFornecedores ON tbFornecedores.inCodigo = tbArtigos.inFornecedor
            LEFT JOIN tbClientes ON tbClientes.inCodigo = tbVendas_Cabecalhos.inEntidade
        WHERE tbVendas_Cabecalhos.byFilial = @byFilial @Documento @numeroDocumento
        UNION ALL
        SELECT
            L.inNumero_Linha NumeroLinha,
            tbVendas_Cabecalhos.teDocumento_Tipo,
            1 byTipo,
            ISNULL(L.nuQuantidade, 0) Quantidade,
            tbVendas_Cabecalhos.inDocumento_Numero,
            ISNULL(tbVendas_Cabecalhos.dhData_Execucao, tbVendas_Cabecalhos.dhData_Emissao) Data,
            ISNULL(L.teReferencia, '') Referencia,
            ISNULL(tbFornecedores.teNome, '') + '|' + ISNULL(L.teReferencia_Fornecedor, '') AS ReferenciaFornecedor,
            ISNULL(L.teDescricao, '') Descricao,
            ISNULL(tbVendas_Cabecalhos.teLocal_Descarga, '') teLocal_Descarga,
            ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
            CAST(ISNULL(L.loRequisitar, 0) AS bit) Recolhida,
            ISNULL(tbVendas_Cabecalhos.meObservacoes, '') meObservacoes,
            ISNULL(L.dhData_Hora, CAST('1980-01-01' AS datetime)) DataRecolha,
            ISNULL(L.inProduzido, 0) OperadorRecolha,
            ISNULL(tbArtigos.teLocalizacao, '') Localizacao,
            ISNULL(tbArtigos.teMarca_Descricao, '') Marca,
            ISNULL(L.inFuncionario, 0) inFuncionario,
            tbClientes.teCategoria,
            ISNULL(tbVendas_Cabecalhos.inTipo_Servico, 0) inTipo_Servico,
            L.meObservacoes Observacao,
            CAST(ISNULL(L.nuSeparados_Quantidade, 0) AS int) nuSeparados_Quantidade,
            ISNULL(L.nuSeparados_Quantidade, 0) SeparadosQuantidade,
            tbArtigos.teReferencia_Segunda ReferenciaSegunda,
            tbVendas_Cabecalhos.teProcesso Matricula,
            CAST(ISNULL(tbFornecedores.loExterno, 0) AS bit) FornecedorExterno
        FROM tbVendas_Guias_Linhas L
            INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero = L.inGuia_Numero
                AND tbVendas_Cabecalhos.teDocumento_Tipo = L.teGuia_Tipo
            LEFT JOIN tbArtigos ON tbArtigos.inNumero = L.inArtigo
            LEFT JOIN tbFornecedores ON tbFornecedores.inCodigo = tbArtigos.inFornecedor
            LEFT JOIN tbClientes ON tbClientes.inCodigo = tbVendas_Cabecalhos.inEntidade
        WHERE tbVendas_Cabecalhos.byFilial = @byFilial @Documento @numeroDocumento
        UNION ALL
        SELECT
            L.inNumero_Linha NumeroLinha,
            tbVendas_Cabecalhos.teDocumento_Tipo,
            2 byTipo,
            ISNULL(L.nuQuantidade, 0) Quantidade,
            tbVendas_Cabecalhos.inDocumento_Numero,
            ISNULL(tbVendas_Cabecalhos.dhData_Execucao, tbVendas_Cabecalhos.dhData_Emissao) Data,
            ISNULL(L.teReferencia, '') Referencia,
            ISNULL(tbFornecedores.teNome, '') + '|' + ISNULL(L.teReferencia_Fornecedor, '') AS ReferenciaFornecedor,
            ISNULL(L.teDescricao, '') Descricao,
            ISNULL(tbVendas_Cabecalhos.teLocal_Descarga, '') teLocal_Descarga,
            ISNULL(tbVendas_Cabecalhos.teNome, '') teNome,
            CAST(ISNULL(L.loRequisitar, 0) AS bit) Recolhida,
            ISNULL(tbVendas_Cabecalhos.meObservacoes, '') meObservacoes,
            ISNULL(L.dhData_Hora, CAST('1980-01-01' AS datetime)) DataRecolha,
            ISNULL(L.inProduzido, 0) OperadorRecolha,
            ISNULL(tbArtigos.teLocalizacao, '') Localizacao,
            ISNULL(tbArtigos.teMarca_Descricao, '') Marca,
            ISNULL(L.inFuncionario, 0) inFuncionario,
            tbClientes.teCategoria,
            ISNULL(tbVendas_Cabecalhos.inTipo_Servico, 0) inTipo_Servico,
            L.meObservacoes Observacao,
            CAST(ISNULL(L.nuSeparados_Quantidade, 0) AS int) nuSeparados_Quantidade,
            ISNULL(L.nuSeparados_Quantidade, 0) SeparadosQuantidade,
            tbArtigos.teReferencia_Segunda ReferenciaSegunda,
            tbVendas_Cabecalhos.teProcesso Matricula,
            CAST(ISNULL(tbFornecedores.loExterno, 0) AS bit) FornecedorExterno
        FROM tbVendas_Encomendas_Linhas L
            INNER JOIN tbVendas_Cabecalhos ON tbVendas_Cabecalhos.inDocumento_Numero = L.inEncomenda_Numero
                AND tbVendas_Cabecalhos.teDocumento_Tipo = L.teEncomenda_Tipo
            LEFT JOIN tbArtigos ON tbArtigos.inNumero = L.inArtigo
            LEFT JOIN tbFornecedores ON tbFornecedores.inCodigo = tbArtigos.inFornecedor
            LEFT JOIN tbClientes ON tbClientes.inCodigo = tbVendas_Cabecalhos.inEntidade
        WHERE tbVendas_Cabecalhos.byFilial = @byFilial @Documento @numeroDocumento
    ) T1
    @WHERE
) T1
WHERE 1 = 1 @ReferenciaFornecedor @FornecedoresExcluir @FornecedoresExternos
