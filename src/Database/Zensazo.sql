-- Schema of the Zensazo database, as the *_Dal classes use it (T-SQL).
-- One CREATE TABLE for each table that a job touches, with the columns that its SQL names.

CREATE TABLE tbSlides (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Designacao nvarchar(100) NULL,
    Ordem int NULL,
    Caminho nvarchar(255) NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL
);

-- ==== online ====


-- ==== portal ====


-- ==== devolucoes ====


-- ==== varios ====


-- ==== zensazo-1 ====


-- ==== zensazo-2 ====


-- ==== zensazo-3 ====

CREATE TABLE tbArtigos (
    inNumero int NOT NULL,
    teDesignacao nvarchar(255) NULL,
    PRIMARY KEY (inNumero)
);

CREATE TABLE tbFuncionarios (
    inCodigo int NOT NULL,
    teNome nvarchar(255) NULL,
    byFilial int NULL,
    loInactivo bit NULL,
    inGrupo int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbFuncionarios_Funcionario_Grupo (
    inFuncionario int NOT NULL,
    inGrupo int NOT NULL,
    PRIMARY KEY (inFuncionario, inGrupo)
);

CREATE TABLE tbFuncionarios_Grupo_Servico (
    inGrupo int NOT NULL,
    inServico int NOT NULL,
    PRIMARY KEY (inGrupo, inServico)
);

CREATE TABLE tbFuncionarios_Grupos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    teCor nvarchar(255) NULL,
    teSigla nvarchar(255) NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbFuncionarios_Horario (
    inCodigo int NOT NULL,
    inFuncionario int NOT NULL,
    inPeriodo int NULL,
    dhSegunda_Inicio datetime NULL,
    dhSegunda_Fim datetime NULL,
    dhTerca_Inicio datetime NULL,
    dhTerca_Fim datetime NULL,
    dhQuarta_Inicio datetime NULL,
    dhQuarta_Fim datetime NULL,
    dhQuinta_Inicio datetime NULL,
    dhQuinta_Fim datetime NULL,
    dhSexta_Inicio datetime NULL,
    dhSexta_Fim datetime NULL,
    dhSabado_Inicio datetime NULL,
    dhSabado_Fim datetime NULL,
    dhDomingo_Inicio datetime NULL,
    dhDomingo_Fim datetime NULL,
    loAlterado bit NULL,
    PRIMARY KEY (inCodigo, inFuncionario)
);

CREATE TABLE tbFuncionarios_Tarefas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teDocumento_Tipo nvarchar(255) NULL,
    inFuncionario int NULL,
    inDocumento_Numero int NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    teDescricao nvarchar(255) NULL,
    loConcluido bit NULL
);

CREATE TABLE tbGaveta_Movimentos (
    inCodigo int NOT NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    dhData datetime NULL,
    inOperador int NULL,
    inGaveta int NULL,
    moValor decimal(18,4) NULL,
    teObservacoes nvarchar(255) NULL,
    inFilial int NULL,
    teNatureza nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbGavetas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    inFilial int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbGlobais (
    teDesignacao nvarchar(100) NOT NULL,
    teValor nvarchar(max) NULL,
    teIdentificacao nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    loInterna bit NULL,
    teGrupo nvarchar(255) NULL,
    teCategoria nvarchar(255) NULL,
    PRIMARY KEY (teDesignacao)
);

CREATE TABLE tbIva (
    inCodigo int NOT NULL,
    nuTaxa decimal(18,4) NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbLocalidades (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    teConta nvarchar(255) NULL,
    teImportacao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbLocalizacao (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbMarcas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    loWeb bit NULL,
    inTecdoc int NULL,
    inOrdem int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbMarcas_Descontos (
    teCodigo nvarchar(50) NOT NULL,
    inMarca int NOT NULL,
    nuDesconto decimal(18,4) NULL,
    PRIMARY KEY (teCodigo, inMarca)
);

CREATE TABLE tbMeiLiquidacao (
    byCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    loFinanceira bit NULL,
    loWeb_Ativo bit NULL,
    PRIMARY KEY (byCodigo)
);

CREATE TABLE tbMesas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    inFilial int NULL,
    inZona int NULL,
    loAtivo bit NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbMoradas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    inEntidade int NULL,
    teEntidade_Tipo nvarchar(255) NULL,
    teMorada nvarchar(255) NULL,
    teCodigo_Postal nvarchar(255) NULL,
    teLocalidade nvarchar(255) NULL
);

CREATE TABLE tbMotivos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbMotivos_Anulacao (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbMotivos_Isencao_IVA (
    inCodigo int NOT NULL,
    teCodigo nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbNumero_ONU (
    inArtigo int NOT NULL,
    teCodigo nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    loAlterado bit NULL,
    PRIMARY KEY (inArtigo)
);

CREATE TABLE tbPeriodos (
    inCodigo int NOT NULL,
    inValor int NULL,
    teDesignacao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbPneus_Marcas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbRapel (
    inCodigo int NOT NULL,
    teEntidade_Tipo nvarchar(255) NULL,
    inEntidade int NULL,
    inMarca int NULL,
    teCategoria nvarchar(255) NULL,
    inFamilia int NULL,
    inSubFamilia int NULL,
    inArtigo_Grupo int NULL,
    teNome nvarchar(255) NULL,
    moTotal_Compras decimal(18,4) NULL,
    moTotal_Quantidade decimal(18,4) NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    moPercentagem_Devolucao decimal(18,4) NULL,
    moTotal_Compras_Maximo decimal(18,4) NULL,
    moTotal_Quantidade_Maximo decimal(18,4) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbRapel_Excecao (
    inCodigo int NOT NULL,
    inRapel int NULL,
    inMarca int NULL,
    inFamilia int NULL,
    inSubFamilia int NULL,
    inArtigo_Grupo int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbRestricoes (
    inCodigo int NOT NULL,
    byTipo int NULL,
    teEntidade_Tipo nvarchar(255) NULL,
    inEntidade int NULL,
    loSuspenso bit NULL,
    loCredito bit NULL,
    byCondicao_Pagamento int NULL,
    moLimite_Dinheiro decimal(18,4) NULL,
    inLimite_Dias int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbRotas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbSeguradoras (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbServicos_Efectuar (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teDesignacao nvarchar(255) NULL,
    inOrdem int NULL,
    inGrupo int NULL,
    loAlterado bit NULL
);

CREATE TABLE tbServicos_Grupos (
    inGrupo int NOT NULL,
    teCodigo nvarchar(255) NULL,
    teDesignacao nvarchar(255) NULL,
    inOrdem int NULL,
    PRIMARY KEY (inGrupo)
);

CREATE TABLE tbStocks (
    inArtigo int NOT NULL,
    byArmazem int NOT NULL,
    nuStock decimal(18,4) NULL,
    nuRequisicoes decimal(18,4) NULL,
    nuFalta decimal(18,4) NULL,
    nuPedidos decimal(18,4) NULL,
    nuEncomendas decimal(18,4) NULL,
    nuStock_Transito decimal(18,4) NULL,
    nuStock_Minimo decimal(18,4) NULL,
    dhData_Saida datetime NULL,
    nuAcerto_Stock_Real decimal(18,4) NULL,
    teLocalizacao nvarchar(255) NULL,
    nuPreEncomendas_Fornecedor_Quantidade decimal(18,4) NULL,
    inPreEncomendas_Fornecedor_Codigo int NULL,
    moPreEncomendas_Fornecedor_Preco decimal(18,4) NULL,
    nuPreEncomendas_Fornecedor_Desconto decimal(18,4) NULL,
    tePreEncomendas_Fornecedor_Referencia nvarchar(255) NULL,
    nuPreEncomendas_Cliente_Quantidade decimal(18,4) NULL,
    inPreEncomendas_Cliente_Codigo int NULL,
    moPreEncomendas_Cliente_Preco decimal(18,4) NULL,
    nuPreEncomendas_Cliente_Desconto decimal(18,4) NULL,
    nuStock_Maximo decimal(18,4) NULL,
    PRIMARY KEY (inArtigo, byArmazem)
);

CREATE TABLE tbSubFamilias (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    inFamilia int NOT NULL,
    inOrdem int NULL,
    PRIMARY KEY (inCodigo, inFamilia)
);

CREATE TABLE tbSubZonas (
    byCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    byZona int NULL,
    PRIMARY KEY (byCodigo)
);

CREATE TABLE tbTarefas_Predefinidas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    nuTempo decimal(18,4) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbTarefas_Predefinidas_Grupos (
    inTarefa int NOT NULL,
    inGrupo int NOT NULL,
    PRIMARY KEY (inTarefa, inGrupo)
);

CREATE TABLE tbTemp_Assinaturas_Documentos (
    inDocumento_Numero int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    imImagem varbinary(max) NULL,
    imImagemResponsavel varbinary(max) NULL
);

CREATE TABLE tbTempos (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    inFuncionario int NULL,
    inDocumento_Numero int NULL,
    inArtigo int NULL,
    inOperacao int NULL,
    dhInicio datetime NULL,
    dhFim datetime NULL,
    nuTempo float NULL,
    inIntegracao int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    loServico_Linha bit NULL,
    inMotivo_Ocupacao int NULL
);

CREATE TABLE tbTempos_Ocupacoes (
    inCodigo int NOT NULL,
    teDesignacao nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    loInterna bit NULL,
    teCor nvarchar(255) NULL,
    byProdutividade int NULL,
    byPresente int NULL,
    webAtivo bit NULL,
    webOrdem int NULL,
    loAlterado bit NULL,
    loMotivo bit NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbTempos_Ocupacoes_Motivos (
    inCodigo int NOT NULL,
    inOcupacao int NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbTerceiros (
    inCodigo int NOT NULL,
    teNome nvarchar(255) NULL,
    teMorada nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    teTelefone nvarchar(255) NULL,
    teFax nvarchar(255) NULL,
    teMail nvarchar(255) NULL,
    teSite nvarchar(255) NULL,
    byMoeda int NULL,
    teMoeDescricao nvarchar(255) NULL,
    dhDatCriacao datetime NULL,
    dhDatEntrada datetime NULL,
    meObservacoes nvarchar(max) NULL,
    loSuspenso bit NULL,
    teContacto nvarchar(255) NULL,
    inLocalidade int NULL,
    inCodigo_Postal int NULL,
    loAlterado bit NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbTipo_Servico (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbTipos_Contas (
    byCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (byCodigo)
);

CREATE TABLE tbVendas_Cabecalhos (
    teDocumento_Tipo nvarchar(10) NOT NULL,
    inDocumento_Numero int NOT NULL,
    byTipo int NULL,
    dhData_Emissao datetime NULL,
    dhData_Vencimento datetime NULL,
    inEntidade int NULL,
    teNome nvarchar(255) NULL,
    teMorada nvarchar(255) NULL,
    teLocalidade nvarchar(255) NULL,
    teCodigo_Postal nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    inCliente int NULL,
    byVendedor int NULL,
    byCondicao_Pagamento int NULL,
    byOperador int NULL,
    byMoeda int NULL,
    teEncomenda nvarchar(255) NULL,
    teRequisicao nvarchar(255) NULL,
    nuDesconto_Comercial decimal(18,4) NULL,
    moTotal_Mercadoria decimal(18,4) NULL,
    moTotal_Desconto decimal(18,4) NULL,
    moTotal_Descontado decimal(18,4) NULL,
    moTotal_Iva decimal(18,4) NULL,
    moTotal_Liquido decimal(18,4) NULL,
    moTotal_Portes decimal(18,4) NULL,
    moTotal_Iva_Portes decimal(18,4) NULL,
    moTotal_Servicos_Internos decimal(18,4) NULL,
    moTotal_Servicos_Externos decimal(18,4) NULL,
    meObservacoes nvarchar(max) NULL,
    byExpedicao int NULL,
    teLocal_Carga nvarchar(255) NULL,
    dhData_Carga datetime NULL,
    dhHora_Carga datetime NULL,
    teLocal_Descarga nvarchar(255) NULL,
    dhData_Descarga datetime NULL,
    dhHora_Descarga datetime NULL,
    meMensagem nvarchar(max) NULL,
    loImprime bit NULL,
    meRosto nvarchar(max) NULL,
    meGarantia nvarchar(max) NULL,
    byRubrica int NULL,
    loLiquidado bit NULL,
    dhData_Liquidacao datetime NULL,
    inTesouraria_Numero int NULL,
    teAlteracoes nvarchar(max) NULL,
    byFilial int NULL,
    meTrabalhos_Efectuar nvarchar(max) NULL,
    teProcesso nvarchar(255) NULL,
    teQuilometros nvarchar(255) NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    teContacto nvarchar(255) NULL,
    teFecho_Tipo nvarchar(255) NULL,
    inFecho_Numero int NULL,
    byArmazem int NULL,
    teExpedicao_Descricao nvarchar(255) NULL,
    loStock_Confirmado bit NULL,
    dhData_Execucao datetime NULL,
    inProduzido int NULL,
    loProducao_Terminada bit NULL,
    loTransporte_Imprime bit NULL,
    moRetencao decimal(18,4) NULL,
    moAcerto decimal(18,4) NULL,
    inEstado int NULL,
    inExportacao int NULL,
    teParametros_Sinistro nvarchar(255) NULL,
    dhData_Sinistro datetime NULL,
    dhHora_Sinistro datetime NULL,
    teCausa_Sinistro nvarchar(255) NULL,
    meLocal_Sinistro nvarchar(max) NULL,
    meDescricao_Sinistro nvarchar(max) NULL,
    teLocal_Reparacao nvarchar(255) NULL,
    dhData_Prevista_Reparacao datetime NULL,
    dhHora_Prevista_Reparacao datetime NULL,
    teReferencia_Vidro nvarchar(255) NULL,
    moReferencia_Vidro_Valor decimal(18,4) NULL,
    moMontagem_Friso_Valor decimal(18,4) NULL,
    moVidro_Origem_Valor decimal(18,4) NULL,
    moAdiantamento decimal(18,4) NULL,
    inCentro int NULL,
    teResumo nvarchar(255) NULL,
    dhComissoes datetime NULL,
    teTelefone nvarchar(255) NULL,
    teTelemovel nvarchar(255) NULL,
    teMail nvarchar(255) NULL,
    teAssinatura nvarchar(max) NULL,
    inVersao int NULL,
    teEntidade_Facturacao nvarchar(255) NULL,
    nuCambio decimal(18,4) NULL,
    loMostrar_Mensagem_Outras_Isencoes bit NULL,
    teAssinatura_Dados nvarchar(max) NULL,
    teCodigo_Identificacao_AT nvarchar(255) NULL,
    inPrecos_Imprimiu int NULL,
    inAutorizador int NULL,
    teFuncionarios nvarchar(255) NULL,
    teExportacao_Pagamentos nvarchar(255) NULL,
    loRecepcao bit NULL,
    loEnviado bit NULL,
    inTipo_Servico int NULL,
    inCanal_Venda int NULL,
    teReboque_Matricula nvarchar(255) NULL,
    teReboque_Quilometros_Inicial nvarchar(255) NULL,
    teReboque_Quilometros_Final nvarchar(255) NULL,
    inMotivo_Isencao int NULL,
    teCodigo_Unico nvarchar(255) NULL,
    inEquipamento int NULL,
    dhData_Prevista_Entrega datetime NULL,
    inRota int NULL,
    inMotivo int NULL,
    teSerie nvarchar(255) NULL,
    teQuilometros_Finais nvarchar(255) NULL,
    teQrCode nvarchar(max) NULL,
    imQrCode varbinary(max) NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE tbVendas_Linhas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inArtigo int NULL,
    byArmazem int NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Medio decimal(18,4) NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    dhData_Execucao datetime NULL,
    teCompra_Tipo nvarchar(255) NULL,
    inCompra_Numero int NULL
);

CREATE TABLE tbVendas_Guias_Linhas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teGuia_Tipo nvarchar(255) NULL,
    inGuia_Numero int NULL,
    teDescricao nvarchar(255) NULL,
    inArtigo int NULL,
    byArmazem int NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Medio decimal(18,4) NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    dhData_Execucao datetime NULL,
    teCompra_Tipo nvarchar(255) NULL,
    inCompra_Numero int NULL
);

CREATE TABLE tbVendas_Encomendas_Linhas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teEncomenda_Tipo nvarchar(255) NULL,
    inEncomenda_Numero int NULL,
    inArtigo int NULL,
    byArmazem int NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Medio decimal(18,4) NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    dhData_Execucao datetime NULL,
    teCompra_Tipo nvarchar(255) NULL,
    inCompra_Numero int NULL
);

CREATE TABLE tbCompras_Cabecalhos (
    teDocumento_Tipo nvarchar(10) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inEstado int NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE tbViaturas (
    teMatricula nvarchar(20) NOT NULL,
    teMarca nvarchar(255) NULL,
    teModelo nvarchar(255) NULL,
    loAutorizo_Transmissao_Dados bit NULL,
    PRIMARY KEY (teMatricula)
);

-- ==== zensazo-4 ====


-- ==== zensazo-5 ====

