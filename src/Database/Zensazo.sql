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

CREATE TABLE tbNotificacoes (
    Id int NOT NULL PRIMARY KEY,
    Data datetime NULL,
    Observacoes nvarchar(max) NULL,
    UtilizadorCriacao nvarchar(50) NULL
);

CREATE TABLE tbNotificacoesImagens (
    Id int NOT NULL PRIMARY KEY,
    IdNotificacao int NULL,
    Imagem nvarchar(255) NULL
);

CREATE TABLE tbNotificacoesUtilizadores (
    Id int NOT NULL PRIMARY KEY,
    IdNotificacao int NULL,
    IdUtilizador nvarchar(50) NULL,
    Data datetime NULL
);

CREATE TABLE tbTipoAnexo (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Designacao nvarchar(100) NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbDocumentacao (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdTipoAnexo int NULL,
    Designacao nvarchar(100) NULL,
    Ordem int NULL,
    Caminho nvarchar(255) NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    inCodigo int NULL,
    teChave nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    teCaminho nvarchar(255) NULL
);

CREATE TABLE tbGruposUtilizadores (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CodigoSoftware nvarchar(50) NULL,
    Designacao nvarchar(100) NULL,
    TipoEntidade int NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    EntidadeCliente bit NULL,
    Defeito bit NULL
);

CREATE TABLE tbGruposUtilizadoresPaginas (
    IdGrupoUtilizador int NOT NULL,
    PaginaController nvarchar(50) NOT NULL,
    PaginaPagina nvarchar(250) NOT NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    PRIMARY KEY (IdGrupoUtilizador, PaginaController, PaginaPagina)
);

CREATE TABLE tbPaginas (
    Controller nvarchar(50) NOT NULL,
    Pagina nvarchar(250) NOT NULL,
    DesignacaoPagina nvarchar(100) NULL,
    Menu nvarchar(50) NULL,
    TextoMenu nvarchar(100) NULL,
    OrdemMenu int NULL,
    PRIMARY KEY (Controller, Pagina)
);

CREATE TABLE tbUtilizadores (
    IdGrupoUtilizador int NULL,
    Utilizador nvarchar(50) NOT NULL PRIMARY KEY,
    SenhaAcesso nvarchar(255) NULL,
    ChaveDesbloqueio nvarchar(50) NULL,
    ChaveAplicacao nvarchar(50) NULL,
    TipoEntidade int NULL,
    IdOperador int NULL,
    IdVendedor int NULL,
    IdCliente int NULL,
    IdUltimoArmazem int NULL,
    UltimoAcesso datetime NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    Email nvarchar(255) NULL,
    MostraPendentes bit NULL,
    IdArmazem int NULL,
    Termos bit NULL,
    DataTermos datetime NULL
);

CREATE TABLE tbUtilizadoresHistricoAcessos (
    Id nvarchar(50) NOT NULL PRIMARY KEY,
    GrupoUtilizador nvarchar(50) NULL,
    Utilizador nvarchar(50) NULL,
    IpExterno nvarchar(50) NULL,
    IpInterno nvarchar(50) NULL,
    DataAcesso datetime NULL,
    NomeComputador nvarchar(50) NULL,
    Resultado nvarchar(50) NULL
);

CREATE TABLE tbPesquisasClientes (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdCliente int NULL,
    UtilizadorPesquisa nvarchar(50) NULL,
    NomeCliente nvarchar(255) NULL,
    TermoPesquisa nvarchar(255) NULL,
    Data datetime NULL,
    Comprado bit NULL,
    Existe bit NULL,
    NumeroRegistos int NULL
);

CREATE TABLE tbEncomendasTemp_Cab (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Utilizador nvarchar(50) NULL,
    IdCliente int NULL,
    TipoDocumento nvarchar(10) NULL,
    Nome nvarchar(255) NULL,
    Morada nvarchar(255) NULL,
    LocalidadePostal nvarchar(100) NULL,
    CodigoPostal nvarchar(20) NULL,
    Nif nvarchar(20) NULL,
    IdTipo int NULL,
    IdVendedor int NULL,
    IdArmazem int NULL
);

CREATE TABLE tbEncomendasTemp_Lin (
    IdEncomendasTemp_Cab int NOT NULL,
    IdLinha int NOT NULL,
    IdProduto int NULL,
    IdProdutoAssociado int NULL,
    Referencia nvarchar(50) NULL,
    Designacao nvarchar(255) NULL,
    IdArmazem int NULL,
    Quantidade decimal(18,4) NULL,
    PrecoUni decimal(18,4) NULL,
    PrecoUniDescontado decimal(18,4) NULL,
    PrecoUniComIva decimal(18,4) NULL,
    DscCliente decimal(18,4) NULL,
    TotalDscClienteUni decimal(18,4) NULL,
    TotalDscCliente decimal(18,4) NULL,
    DscPrimeiro decimal(18,4) NULL,
    TotalPrimeiroDscUni decimal(18,4) NULL,
    TotalPrimeiroDsc decimal(18,4) NULL,
    DscSegundo decimal(18,4) NULL,
    TotalDscSegundoUni decimal(18,4) NULL,
    TotalDscSegundo decimal(18,4) NULL,
    DscTerceiro decimal(18,4) NULL,
    TotalDscTerceiroUni decimal(18,4) NULL,
    TotalDscTerceiro decimal(18,4) NULL,
    DscQuarto decimal(18,4) NULL,
    TotalDscQuartoUni decimal(18,4) NULL,
    TotalDscQuarto decimal(18,4) NULL,
    DscQuinto decimal(18,4) NULL,
    TotalDscQuintoUni decimal(18,4) NULL,
    TotalDscQuinto decimal(18,4) NULL,
    TotalIliquido decimal(18,4) NULL,
    PercentagemDescontosLin decimal(18,4) NULL,
    PercentagemDescontosTot decimal(18,4) NULL,
    TotalDescontos decimal(18,4) NULL,
    TotalLiquido decimal(18,4) NULL,
    TaxaIva decimal(18,4) NULL,
    TotalIvaUn decimal(18,4) NULL,
    TotalIva decimal(18,4) NULL,
    Total decimal(18,4) NULL,
    Matricula nvarchar(20) NULL,
    Peso decimal(18,4) NULL,
    Referencia2 nvarchar(50) NULL,
    Diversos bit NULL,
    PrecoCompra decimal(18,4) NULL,
    DescCompra decimal(18,4) NULL,
    PRIMARY KEY (IdEncomendasTemp_Cab, IdLinha)
);

CREATE TABLE tbContactos (
    inCodigo int NOT NULL PRIMARY KEY,
    teNome nvarchar(100) NULL,
    teSegundo_Nome nvarchar(100) NULL,
    teMorada nvarchar(255) NULL,
    teLocalidade nvarchar(100) NULL,
    teCodigo_Postal nvarchar(20) NULL,
    teTelefone nvarchar(20) NULL,
    teFax nvarchar(20) NULL,
    teEmail nvarchar(100) NULL,
    teSite nvarchar(100) NULL,
    teSms nvarchar(20) NULL,
    teContacto_Preferencial nvarchar(50) NULL,
    teZona nvarchar(50) NULL,
    teSubZona nvarchar(50) NULL,
    teCategoria nvarchar(50) NULL,
    teGestor nvarchar(50) NULL,
    teContacto nvarchar(100) NULL,
    teNib nvarchar(50) NULL,
    teActividade nvarchar(100) NULL,
    teContribuinte nvarchar(20) NULL,
    teVendedor nvarchar(50) NULL,
    teObservacoes nvarchar(max) NULL,
    inCliente int NULL,
    byContacto_Preferencial int NULL,
    bySubZona int NULL,
    byVendedor int NULL,
    byZona int NULL,
    dhData_Nascimento datetime NULL,
    inActividade int NULL,
    inCodigo_Postal int NULL,
    inGestor int NULL,
    inLocalidade int NULL,
    loAlterado bit NULL,
    loInactivo bit NULL,
    loPrincipal bit NULL,
    meObservacoes nvarchar(max) NULL,
    teFuncao nvarchar(255) NULL,
    teMail nvarchar(255) NULL
);

CREATE TABLE tbContactos_Prospecao (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    inContacto int NULL,
    teCondicao nvarchar(100) NULL,
    loEstado bit NULL,
    teObservacoes nvarchar(max) NULL
);

CREATE TABLE tbFuncionarios (
    byCodigo tinyint NOT NULL PRIMARY KEY,
    teNome nvarchar(255) NULL,
    loVendedor bit NULL,
    loInactivo bit NULL,
    teMorada nvarchar(255) NULL,
    teTelefone nvarchar(255) NULL,
    moSalEncontro decimal(18,4) NULL,
    inLocalidade int NULL,
    inCodigo_Postal int NULL,
    dhData_Nascimento datetime NULL,
    inServico int NULL,
    byFilial int NULL,
    teCodigo_Barras nvarchar(255) NULL,
    teConta nvarchar(255) NULL,
    inTipo int NULL,
    inMoeda int NULL,
    moPreco_Custo decimal(18,4) NULL,
    teMail nvarchar(255) NULL,
    inGrupo int NULL,
    inNumeroDiasFerias int NULL
);

CREATE TABLE tbClientes (
    inCodigo int NOT NULL PRIMARY KEY,
    teNome nvarchar(255) NULL,
    nuPontos decimal(18,4) NULL,
    loInactivo bit NULL,
    teSegundo_Nome nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    teContacto nvarchar(255) NULL,
    teTelefone nvarchar(255) NULL,
    teSMS nvarchar(255) NULL,
    teMail nvarchar(255) NULL,
    teCategoria nvarchar(255) NULL,
    loAutorizo_Transmissao_Dados bit NULL,
    dhData_Criacao datetime NULL,
    dhAlteracao_Data datetime NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    byVendedor int NULL,
    inCodigo_Postal int NULL,
    inLocalidade int NULL,
    teNIB nvarchar(255) NULL,
    byAlteracao_Operador int NULL,
    byAmbito int NULL,
    byContacto_Preferencial int NULL,
    byControla_Precos int NULL,
    byDesconto_Artigo int NULL,
    byExpedicao int NULL,
    byGestor int NULL,
    byMoeda int NULL,
    byPreco int NULL,
    bySubZona int NULL,
    byZona int NULL,
    dhData_Nascimento datetime NULL,
    dhData_Ultima_Saida datetime NULL,
    dhNumero_Identificacao_Data_Validade datetime NULL,
    inActividade int NULL,
    inCliente_Conta_Corrente int NULL,
    inGarantia int NULL,
    inGrupo int NULL,
    inMotivo_Isencao int NULL,
    inSeguro int NULL,
    inWeb_Codigo int NULL,
    loAlterado bit NULL,
    loExtractos bit NULL,
    loGuia bit NULL,
    loIva_Isento bit NULL,
    loLivre bit NULL,
    loMercado_ExtraComunitario bit NULL,
    loMercado_IntraComunitario bit NULL,
    loMercado_Nacional bit NULL,
    loOutras_Isencoes bit NULL,
    loProtocolo_SSL_Mail_Franchisado bit NULL,
    loRetencao bit NULL,
    loTecDoc bit NULL,
    loWeb bit NULL,
    meObservacoes nvarchar(max) NULL,
    moContrato_Previsto_Continuidade decimal(18,4) NULL,
    moContrato_Previsto_HelpDesk decimal(18,4) NULL,
    moContrato_Previsto_Interventivas decimal(18,4) NULL,
    moContrato_Previsto_Programadas decimal(18,4) NULL,
    moContrato_Proposto_Continuidade decimal(18,4) NULL,
    moContrato_Proposto_HelpDesk decimal(18,4) NULL,
    moContrato_Proposto_Interventivas decimal(18,4) NULL,
    moContrato_Proposto_Programadas decimal(18,4) NULL,
    moPortes_Valor decimal(18,4) NULL,
    moValor_Contrato decimal(18,4) NULL,
    moValor_Contrato_Proposta decimal(18,4) NULL,
    nuDesconto float NULL,
    nuDesconto_Liquidacao float NULL,
    nuMargem_Recebimentos float NULL,
    nuPortes_Percentagem float NULL,
    teCarta_Conducao nvarchar(255) NULL,
    teChave_Mail_Franchisado nvarchar(255) NULL,
    teCodigo_QIV nvarchar(255) NULL,
    teConcelho nvarchar(255) NULL,
    teDistrito nvarchar(255) NULL,
    teFax nvarchar(255) NULL,
    teImportacao nvarchar(255) NULL,
    teMorada nvarchar(255) NULL,
    teNumero_Conta_Fornecedor nvarchar(255) NULL,
    teNumero_Identificacao nvarchar(255) NULL,
    tePais nvarchar(255) NULL,
    teServidor_Mail_Franchisado nvarchar(255) NULL,
    teSexo nvarchar(255) NULL,
    teSite nvarchar(255) NULL,
    teWeb_Email nvarchar(255) NULL,
    teWeb_Senha nvarchar(255) NULL
);

CREATE TABLE tbFornecedores (
    inCodigo int NOT NULL PRIMARY KEY,
    teNome nvarchar(255) NULL,
    loExterno bit NULL,
    teMorada nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    teTelefone nvarchar(255) NULL,
    teFax nvarchar(255) NULL,
    teMail nvarchar(255) NULL,
    teSite nvarchar(255) NULL,
    meObservacoes nvarchar(max) NULL,
    teContacto nvarchar(255) NULL,
    byPreco int NULL,
    loFim_Mes bit NULL,
    loCondicoes_Pagamento bit NULL,
    byCondicao_Primeira int NULL,
    byCondicao_Segunda int NULL,
    byCondicao_Terceira int NULL,
    byCondicao_Quarta int NULL,
    byCondicao_Quinta int NULL,
    inPrioridade int NULL,
    nuDesconto decimal(18,4) NULL,
    byMoeda int NULL,
    loIva_Isento bit NULL,
    dhData_Ultima_Entrada datetime NULL,
    byZona int NULL,
    bySubZona int NULL,
    byExpedicao int NULL,
    teCategoria nvarchar(255) NULL,
    inLocalidade int NULL,
    inCodigo_Postal int NULL,
    inActividade int NULL,
    dhData_Nascimento datetime NULL,
    teSegundo_Nome nvarchar(255) NULL,
    byAmbito int NULL,
    nuMargem_Recebimentos decimal(18,4) NULL,
    nuDesconto_Liquidacao decimal(18,4) NULL,
    teImportacao nvarchar(255) NULL,
    teNib nvarchar(255) NULL,
    tePais nvarchar(255) NULL,
    teMail_Pagamentos nvarchar(255) NULL,
    teBanco nvarchar(255) NULL,
    loInactivo bit NULL,
    byMercado_Tipo int NULL,
    inAvaliacao int NULL,
    inContabilidade int NULL,
    teSwift nvarchar(255) NULL,
    inMotivo_Isencao int NULL,
    inRota int NULL,
    dhData_Criacao datetime NULL,
    loAlterado bit NULL
);

CREATE TABLE tbArtigos (
    inNumero int NOT NULL PRIMARY KEY,
    teReferencia nvarchar(50) NULL,
    teDesignacao nvarchar(255) NULL,
    inArtigo_Grupo int NULL,
    inFamilia int NULL,
    inSubFamilia int NULL,
    inMarca int NULL,
    nuStock_Real decimal(18,4) NULL,
    moPreco_Custo decimal(18,4) NULL,
    moPreco_Custo_Medio decimal(18,4) NULL,
    loServico_Interno bit NULL,
    loServico_Externo bit NULL,
    teCodigo_Barras nvarchar(50) NULL,
    teReferencia_Primeira nvarchar(50) NULL,
    teReferencia_Terceira nvarchar(255) NULL,
    meObservacoes nvarchar(max) NULL,
    inLocalizacao int NULL,
    teLocalizacao nvarchar(255) NULL,
    teMarca_Descricao nvarchar(255) NULL,
    inFornecedor int NULL,
    byArmazem int NULL,
    byArtigo_Stock_Tipo int NULL,
    byIva int NULL,
    loCozinha bit NULL,
    loEcoValor bit NULL,
    loInactivo bit NULL,
    loStock bit NULL,
    loSuspenso bit NULL,
    loWeb_Destaque bit NULL,
    moPreco_Custo_Ultimo decimal(18,4) NULL,
    moPreco_Primeiro decimal(18,4) NULL,
    moPreco_Revenda decimal(18,4) NULL,
    moPreco_Segundo decimal(18,4) NULL,
    moPreco_Terceiro decimal(18,4) NULL,
    moPreco_Venda decimal(18,4) NULL,
    nuStock_Encomenda float NULL,
    nuStock_Maximo float NULL,
    nuStock_Minimo float NULL,
    teReferencia_Quarta nvarchar(255) NULL,
    teReferencia_Quinta nvarchar(255) NULL,
    teReferencia_Segunda nvarchar(255) NULL,
    teUnidade nvarchar(255) NULL,
    byAlteracao_Operador int NULL,
    byDesconto_Codigo int NULL,
    byIsencao_Tipo int NULL,
    byPreco_Desconto int NULL,
    byServico_Interno_Tipo int NULL,
    dhAlteracao_Data datetime NULL,
    dhData_Criacao datetime NULL,
    dhData_Encomendas datetime NULL,
    dhData_Entrada datetime NULL,
    dhData_Saida datetime NULL,
    inEstado int NULL,
    inEtiqueta_Tipo int NULL,
    inEtiquetas_Numero_Artigos int NULL,
    inEtiquetas_Numero_Etiquetas int NULL,
    inFornecedor_Encomendas int NULL,
    inFornecedor_Habitual int NULL,
    inMotivo_Isencao int NULL,
    inOperador_Encomendas int NULL,
    inPedidos_Fornecedor int NULL,
    inPreFornecedor_Encomendas int NULL,
    inReferencia_Numerica int NULL,
    inTecDoc int NULL,
    inUltimo_Fornecedor int NULL,
    inWeb_Codigo int NULL,
    loAlterado bit NULL,
    loAlterado_Armazens bit NULL,
    loArtigo_Stock bit NULL,
    loControla_Precos bit NULL,
    loGenerico bit NULL,
    loMono_Externo bit NULL,
    loMovimenta_Faltas bit NULL,
    loNumero_Serie bit NULL,
    loPrecos bit NULL,
    loRetencao bit NULL,
    loSeleccionado bit NULL,
    loTexto bit NULL,
    loWeb bit NULL,
    meWeb_Observacoes nvarchar(max) NULL,
    moPrePreco_Encomendas decimal(18,4) NULL,
    moPreco_Temporario_Custo decimal(18,4) NULL,
    moPreco_Temporario_Primeiro decimal(18,4) NULL,
    moPreco_Temporario_Revenda decimal(18,4) NULL,
    moPreco_Temporario_Segundo decimal(18,4) NULL,
    moPreco_Temporario_Terceiro decimal(18,4) NULL,
    moPreco_Temporario_Venda decimal(18,4) NULL,
    nuAcerto_Stock_Real float NULL,
    nuDesconto_Cliente_Primeiro float NULL,
    nuDesconto_Cliente_Segundo float NULL,
    nuDesconto_Cliente_Terceiro float NULL,
    nuDesconto_Percentagem float NULL,
    nuEncomendas float NULL,
    nuFalta float NULL,
    nuMargem_Media_Revenda float NULL,
    nuMargem_Media_Venda float NULL,
    nuMargem_Primeiro float NULL,
    nuMargem_Revenda float NULL,
    nuMargem_Segundo float NULL,
    nuMargem_Temporario_Primeiro float NULL,
    nuMargem_Temporario_Revenda float NULL,
    nuMargem_Temporario_Segundo float NULL,
    nuMargem_Temporario_Terceiro float NULL,
    nuMargem_Temporario_Venda float NULL,
    nuMargem_Terceiro float NULL,
    nuMargem_Venda float NULL,
    nuMedia_Vendas float NULL,
    nuPedidos float NULL,
    nuPeso float NULL,
    nuPreDesconto_Encomendas float NULL,
    nuPreEncomendas float NULL,
    nuQuantidade_Movimentar float NULL,
    nuQuantidade_Vendida float NULL,
    nuRequisicoes float NULL,
    teAbreviatura nvarchar(255) NULL,
    teAlteracao_Dados nvarchar(255) NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    teCodigo nvarchar(255) NULL,
    teCodigo_Indice nvarchar(255) NULL,
    teCodigo_Nomenclatura nvarchar(255) NULL,
    teDesconto_Codigo nvarchar(255) NULL,
    teDesignacao_Indice nvarchar(255) NULL,
    teImportacao nvarchar(255) NULL,
    teMarca_Indice nvarchar(255) NULL,
    teMarca_Referencia_Indice nvarchar(255) NULL,
    teNumero_ONU nvarchar(255) NULL,
    tePreReferencia_Fornecedor_Encomendas nvarchar(255) NULL,
    tePrecos_Alteracao nvarchar(255) NULL,
    teQuantidade_Filiais nvarchar(255) NULL,
    teReferencia_Indice nvarchar(255) NULL,
    teReferencia_Quarta_Indice nvarchar(255) NULL,
    teReferencia_Segunda_Indice nvarchar(255) NULL,
    teTecla nvarchar(255) NULL,
    teWeb_Designacao nvarchar(255) NULL,
    teWeb_Tag_Descricao nvarchar(255) NULL,
    teWeb_Tag_Palavra_Chave nvarchar(255) NULL,
    teWeb_Tag_Produto nvarchar(255) NULL,
    teWeb_Tag_Titulo nvarchar(255) NULL
);

CREATE TABLE tbVendas_Cabecalhos (
    teDocumento_Tipo nvarchar(10) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inEntidade int NULL,
    dhData_Emissao datetime NULL,
    dhData_Vencimento datetime NULL,
    inEstado int NULL,
    byTipo tinyint NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    inCliente int NULL,
    byFilial tinyint NULL,
    byVendedor tinyint NULL,
    byOperador tinyint NULL,
    inCanal_Venda int NULL,
    teFecho_Tipo nvarchar(10) NULL,
    teProcesso nvarchar(50) NULL,
    teQuilometros nvarchar(20) NULL,
    meObservacoes nvarchar(max) NULL,
    moTotal_Mercadoria decimal(18,4) NULL,
    moTotal_Desconto decimal(18,4) NULL,
    moTotal_Descontado decimal(18,4) NULL,
    moTotal_Iva decimal(18,4) NULL,
    moTotal_Liquido decimal(18,4) NULL,
    nuPontos_Usados decimal(18,4) NULL,
    teRequisicao nvarchar(50) NULL,
    teEncomenda nvarchar(50) NULL,
    teResumo nvarchar(255) NULL,
    meTrabalhos_Efectuar nvarchar(max) NULL,
    inCodigo_Alteracao int NULL,
    dhData_Alteracao datetime NULL,
    byOperador_Alteracao int NULL,
    teTipo nvarchar(255) NULL,
    teMotivo_Anulacao nvarchar(255) NULL,
    teMorada nvarchar(255) NULL,
    teLocalidade nvarchar(255) NULL,
    teCodigo_Postal nvarchar(255) NULL,
    byCondicao_Pagamento int NULL,
    byMoeda int NULL,
    nuDesconto_Comercial decimal(18,4) NULL,
    moTotal_Portes decimal(18,4) NULL,
    moTotal_Iva_Portes decimal(18,4) NULL,
    moTotal_Servicos_Internos decimal(18,4) NULL,
    moTotal_Servicos_Externos decimal(18,4) NULL,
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
    teAlteracoes nvarchar(255) NULL,
    byArmazem int NULL,
    teExpedicao_Descricao nvarchar(255) NULL,
    loStock_Confirmado bit NULL,
    dhData_Execucao datetime NULL,
    inProduzido int NULL,
    loProducao_Terminada bit NULL,
    loTransporte_Imprime bit NULL,
    moRetencao decimal(18,4) NULL,
    moAcerto decimal(18,4) NULL,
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
    dhComissoes datetime NULL,
    teMail nvarchar(255) NULL,
    teAssinatura nvarchar(255) NULL,
    inVersao int NULL,
    teEntidade_Facturacao nvarchar(255) NULL,
    nuCambio decimal(18,4) NULL,
    loMostrar_Mensagem_Outras_Isencoes bit NULL,
    teAssinatura_Dados nvarchar(255) NULL,
    teCodigo_Identificacao_AT nvarchar(255) NULL,
    inPrecos_Imprimiu int NULL,
    inAutorizador int NULL,
    teFuncionarios nvarchar(255) NULL,
    teExportacao_Pagamentos nvarchar(255) NULL,
    loRecepcao bit NULL,
    loEnviado bit NULL,
    inTipo_Servico int NULL,
    teReboque_Matricula nvarchar(255) NULL,
    teReboque_Quilometros_Inicial nvarchar(255) NULL,
    teReboque_Quilometros_Final nvarchar(255) NULL,
    inMotivo_Isencao int NULL,
    teCodigo_Unico nvarchar(255) NULL,
    inEquipamento int NULL,
    dhData_Prevista_Entrega datetime NULL,
    inRota int NULL,
    teNome nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    inMotivo int NULL,
    teSerie nvarchar(255) NULL,
    teQuilometros_Finais nvarchar(255) NULL,
    teQrCode nvarchar(max) NULL,
    imQrCode varbinary(max) NULL,
    inFecho_Numero int NULL,
    teContacto nvarchar(255) NULL,
    teTelemovel nvarchar(255) NULL,
    teTelefone nvarchar(255) NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE tbVendas_Linhas (
    teDocumento_Tipo nvarchar(10) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inNumero_Linha int NOT NULL,
    inArtigo int NULL,
    dhData datetime NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    inCodigo int NOT NULL,
    byFilial tinyint NULL,
    teReferencia nvarchar(50) NULL,
    teDescricao nvarchar(255) NULL,
    teUnidade nvarchar(10) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    moPreco_Custo_Total decimal(18,4) NULL,
    inEstado int NULL,
    loAprovado bit NULL,
    inCodigo_Alteracao int NULL,
    inDocumento_Codigo int NULL,
    meObservacoes nvarchar(max) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    inEntidade int NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    byArmazem tinyint NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    loStock bit NULL,
    byOperador tinyint NULL,
    dhData_Hora datetime NULL,
    teProcesso nvarchar(255) NULL,
    teReferencia_Fornecedor nvarchar(255) NULL,
    dhData_Execucao datetime NULL,
    loGuia_Entrada bit NULL,
    loGuia_Saida bit NULL,
    loDocumento_Entrada bit NULL,
    loDocumento_Saida bit NULL,
    loEncomenda_Entrada bit NULL,
    loEncomenda_Saida bit NULL,
    loServico_Interno bit NULL,
    loServico_Externo bit NULL,
    loSeparados bit NULL,
    loNumero_Serie bit NULL,
    loMovimentou_Stock bit NULL,
    loIntegrado bit NULL,
    loComprado bit NULL,
    loGenerico bit NULL,
    nuLargura decimal(18,4) NULL,
    nuAltura decimal(18,4) NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Segundo_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Terceiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quarto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quinto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Percentagem decimal(18,4) NULL,
    moDesconto_Linha_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Linha_Total_Valor decimal(18,4) NULL,
    nuDesconto_Comercial_Percentagem decimal(18,4) NULL,
    moDesconto_Comercial_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Comercial_Total_Valor decimal(18,4) NULL,
    moDesconto_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Total_Valor decimal(18,4) NULL,
    inCentro int NULL,
    inMotivo_Isencao int NULL,
    teGuia_Tipo nvarchar(10) NULL,
    inGuia_Codigo int NULL,
    inGuia_Numero int NULL,
    teEncomenda_Tipo nvarchar(10) NULL,
    inEncomenda_Codigo int NULL,
    inEncomenda_Numero int NULL,
    tePosicao nvarchar(255) NULL,
    moPreco_Medio decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Com_Iva decimal(18,4) NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    teCompra_Tipo nvarchar(10) NULL,
    inCompra_Numero int NULL,
    byCompras_Tipo tinyint NULL,
    byIntegracao_Tipo tinyint NULL,
    inViatura int NULL,
    teComplementar_Serie nvarchar(255) NULL,
    byPosto_Integrador tinyint NULL,
    moCompra_Preco decimal(18,4) NULL,
    nuCompra_Desconto decimal(18,4) NULL,
    inCompra_Fornecedor int NULL,
    inCompras_Codigo int NULL,
    teRequisicao nvarchar(255) NULL,
    byVendedor tinyint NULL,
    loRequisitar bit NULL,
    inProduzido int NULL,
    loProducao bit NULL,
    inEquivalencia_Externa int NULL,
    loAcumulacao bit NULL,
    moRetencao decimal(18,4) NULL,
    nuRetencao_Taxa decimal(18,4) NULL,
    inFuncionario int NULL,
    teTempos nvarchar(255) NULL,
    nuTempo decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Real decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Unico decimal(18,4) NULL,
    loEnviado bit NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha)
);

CREATE TABLE tbCCCliDocumentos (
    teCodigo nvarchar(10) NOT NULL PRIMARY KEY,
    teDescricao nvarchar(100) NULL,
    loLiquidacao bit NULL,
    inResumo_Sinal int NULL,
    teIntegracao_Interna_Documentos nvarchar(255) NULL,
    inNumerador int NULL,
    teFiliais_Numeradores nvarchar(255) NULL,
    teNumExterno nvarchar(255) NULL,
    loComercial bit NULL,
    tePerfis nvarchar(255) NULL,
    byAmbito int NULL,
    loRequisicoes_Movimenta bit NULL,
    loStock_Movimenta bit NULL,
    byProcesso int NULL,
    loLetra bit NULL,
    loConta_Corrente bit NULL,
    loInvisivel bit NULL,
    teDocumento_Fiscal nvarchar(255) NULL,
    inOrdem int NULL,
    byTipo int NULL,
    loCredito_Limite bit NULL,
    teTipo_Conta nvarchar(255) NULL
);

CREATE TABLE tbCCCliPendentes (
    teDocTipo nvarchar(10) NOT NULL,
    inDocNumero int NOT NULL,
    inEntidade int NULL,
    inCliente int NULL,
    dhDatEmissao datetime NULL,
    dhDatVencimento datetime NULL,
    dhData_Execucao datetime NULL,
    moValor decimal(18,4) NULL,
    moLiquido decimal(18,4) NULL,
    moPendente decimal(18,4) NULL,
    byFilial int NULL,
    byTipo int NULL,
    bySeccao int NULL,
    inMoeda int NULL,
    inOrdem int NULL,
    loLetras bit NULL,
    loPredatados bit NULL,
    loSeleccionado bit NULL,
    moPago decimal(18,4) NULL,
    nuCambio float NULL,
    teConta nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    teDocNumExterno nvarchar(255) NULL,
    teDocumentos_Liquidacao nvarchar(255) NULL,
    PRIMARY KEY (teDocTipo, inDocNumero)
);

CREATE TABLE tbCCCliHistorico (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teDocTipo nvarchar(10) NULL,
    inDocNumero int NULL,
    inEntidade int NULL,
    dhDatVencimento datetime NULL,
    dhData_Liquidacao datetime NULL,
    moCredito decimal(18,4) NULL,
    inCliente int NULL,
    teDescricao nvarchar(255) NULL,
    dhData_Execucao datetime NULL,
    moTotal decimal(18,4) NULL,
    nuPontos_Usados decimal(18,4) NULL,
    byFilial int NULL,
    dhDatEmissao datetime NULL,
    byConPagamento int NULL,
    byFuncionario int NULL,
    byLetSeccao int NULL,
    byOperador_Numero int NULL,
    byRubrica int NULL,
    byTipo int NULL,
    dhData_Transferencia datetime NULL,
    inComplementar_Numero int NULL,
    inContrapartida_Numero int NULL,
    inExportacao int NULL,
    inLetNumero int NULL,
    inMoeda int NULL,
    inOrdem int NULL,
    inTesouraria_Numero int NULL,
    inViatura int NULL,
    loDesLiquido bit NULL,
    loInapto bit NULL,
    loLetras bit NULL,
    loLiquidacao bit NULL,
    loLiquidado bit NULL,
    loMensagem_Imprime bit NULL,
    loPredatados bit NULL,
    meImprimir nvarchar(max) NULL,
    moBruto decimal(18,4) NULL,
    moDebito decimal(18,4) NULL,
    moDesValor decimal(18,4) NULL,
    moLiquido decimal(18,4) NULL,
    moRetencao decimal(18,4) NULL,
    moValPago decimal(18,4) NULL,
    moValor_Letras decimal(18,4) NULL,
    nuCambio float NULL,
    nuDesPercentagem float NULL,
    teCodigo_Unico nvarchar(255) NULL,
    teComplementar_Tipo nvarchar(255) NULL,
    teContrapartida_Tipo nvarchar(255) NULL,
    teDocNumExterno nvarchar(255) NULL,
    teDocumento_Fornecedor nvarchar(255) NULL,
    teLetConta nvarchar(255) NULL,
    teLetTipo nvarchar(255) NULL,
    teOperador_Chave nvarchar(255) NULL,
    teOperador_Nome nvarchar(255) NULL,
    teValor_Extenso nvarchar(255) NULL
);

CREATE TABLE tbCCForPendentes (
    teDocTipo nvarchar(10) NOT NULL,
    inDocNumero int NOT NULL,
    inEntidade int NULL,
    dhDatVencimento datetime NULL,
    moValor decimal(18,4) NULL,
    moPendente decimal(18,4) NULL,
    byFilial int NULL,
    byTipo int NULL,
    dhDatEmissao datetime NULL,
    dhData_Execucao datetime NULL,
    bySeccao int NULL,
    inFornecedor int NULL,
    inMoeda int NULL,
    inOrdem int NULL,
    loLetras bit NULL,
    loPredatados bit NULL,
    loSeleccionado bit NULL,
    moLiquido decimal(18,4) NULL,
    moPago decimal(18,4) NULL,
    nuCambio float NULL,
    teConta nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    teDocNumExterno nvarchar(255) NULL,
    teDocumentos_Liquidacao nvarchar(255) NULL,
    PRIMARY KEY (teDocTipo, inDocNumero)
);

CREATE TABLE tbCCForHistorico (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teDocTipo nvarchar(10) NULL,
    inDocNumero int NULL,
    inEntidade int NULL,
    dhDatVencimento datetime NULL,
    dhData_Liquidacao datetime NULL,
    moDebito decimal(18,4) NULL,
    byFilial int NULL,
    dhDatEmissao datetime NULL,
    inFornecedor int NULL,
    teDescricao nvarchar(255) NULL,
    byConPagamento int NULL,
    byFuncionario int NULL,
    byLetSeccao int NULL,
    byOperador_Numero int NULL,
    byRubrica int NULL,
    byTipo int NULL,
    dhData_Execucao datetime NULL,
    dhData_Transferencia datetime NULL,
    inComplementar_Numero int NULL,
    inContrapartida_Numero int NULL,
    inExportacao int NULL,
    inLetNumero int NULL,
    inMoeda int NULL,
    inOrdem int NULL,
    inTesouraria_Numero int NULL,
    inViatura int NULL,
    loDesLiquido bit NULL,
    loInapto bit NULL,
    loLetras bit NULL,
    loLiquidacao bit NULL,
    loLiquidado bit NULL,
    loMensagem_Imprime bit NULL,
    loPredatados bit NULL,
    meImprimir nvarchar(max) NULL,
    moBruto decimal(18,4) NULL,
    moCredito decimal(18,4) NULL,
    moDesValor decimal(18,4) NULL,
    moLiquido decimal(18,4) NULL,
    moTotal decimal(18,4) NULL,
    moValPago decimal(18,4) NULL,
    moValor_Letras decimal(18,4) NULL,
    nuCambio float NULL,
    nuDesPercentagem float NULL,
    teComplementar_Tipo nvarchar(255) NULL,
    teContrapartida_Tipo nvarchar(255) NULL,
    teDocNumExterno nvarchar(255) NULL,
    teDocumento_Fornecedor nvarchar(255) NULL,
    teLetConta nvarchar(255) NULL,
    teLetTipo nvarchar(255) NULL,
    teOperador_Chave nvarchar(255) NULL,
    teOperador_Nome nvarchar(255) NULL,
    teValor_Extenso nvarchar(255) NULL
);


-- ==== portal ====
-- Portal das Oficinas (PortalDasOficinas.Dal.*): utilizadores, grupos e páginas, acessos, logins externos, membros, campanhas
CREATE TABLE tbMembros (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CodigoSoftware nvarchar(50) NULL,
    Nome nvarchar(100) NULL,
    BackgroundColor nvarchar(20) NULL,
    BackgroundColorSelected nvarchar(20) NULL,
    ForegoundColor nvarchar(20) NULL,
    ForegoundColorSelected nvarchar(20) NULL,
    Logotipo nvarchar(255) NULL,
    ConnectionString nvarchar(500) NULL
);

CREATE TABLE tbUtilizadoresHistoricoAcessos (
    Id nvarchar(50) NOT NULL PRIMARY KEY,
    GrupoUtilizador nvarchar(100) NULL,
    Utilizador nvarchar(100) NULL,
    IpExterno nvarchar(50) NULL,
    IpInterno nvarchar(50) NULL,
    DataAcesso datetime NULL,
    NomeComputador nvarchar(100) NULL,
    Resultado nvarchar(255) NULL
);

CREATE TABLE tbUtilizadoresLoginsExternos (
    Utilizador nvarchar(100) NOT NULL,
    FornecedorLogin nvarchar(50) NOT NULL,
    ChaveLogin nvarchar(255) NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    PRIMARY KEY (Utilizador, FornecedorLogin)
);

CREATE TABLE tbCampanhas (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Titulo nvarchar(255) NULL,
    SubTitulo nvarchar(255) NULL,
    Descricao nvarchar(max) NULL,
    DataInicio datetime NULL,
    DataFim datetime NULL,
    Imagem nvarchar(255) NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    IdMembro int NULL
);

-- Portal das Oficinas V2 (Dal.PortalOficinasV2); tbWebAgendamento, tbWeb_*, tbViaturas* as zensazo-5 creates them
CREATE TABLE tbWeb_Orcamentos (
    Id int NOT NULL PRIMARY KEY,
    IdEstado int NULL,
    IdCliente int NULL,
    Matricula nvarchar(20) NULL,
    Descricao nvarchar(max) NULL,
    Kms int NULL,
    TipoDocumentoGerado nvarchar(10) NULL,
    NumeroDocumentoGerado int NULL,
    Data datetime NULL,
    DataCriacao datetime NULL,
    UtilizadorCriacao nvarchar(50) NULL
);

CREATE TABLE tbOperadores (
    byNumero int NULL,
    byCodigo int NULL,
    teNome nvarchar(255) NULL,
    teChave nvarchar(255) NULL,
    teMail nvarchar(255) NULL,
    teMail_Nome nvarchar(255) NULL,
    teMail_SMTP nvarchar(255) NULL,
    teMail_Chave nvarchar(255) NULL,
    loMail_Protocolo_SSL bit NULL,
    inMail_Porta int NULL,
    teMail_Assinatura nvarchar(255) NULL
);

CREATE TABLE tbPontos (
    inCodigo int NOT NULL PRIMARY KEY,
    inCliente int NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    inPontos_Inicial int NULL
);

-- Portal de Gestão (Dal.PortalGestao): análises por filial, vendedor, família
CREATE TABLE tbEmpresas (
    byCodigo int NOT NULL,
    byArmazem int NULL,
    teNome nvarchar(100) NULL,
    moObjetivo_Mensal decimal(18,4) NULL,
    teDesignacao_Primeira nvarchar(100) NULL,
    teDesignacao_Segunda nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    PRIMARY KEY (byCodigo)
);

CREATE TABLE tbVendedores (
    byCodigo tinyint NOT NULL PRIMARY KEY,
    teNome nvarchar(100) NULL
);

CREATE TABLE tbArtigos_Grupos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbArtigos_Familias (
    inCodigo int NOT NULL PRIMARY KEY,
    teDescricao nvarchar(100) NULL
);

CREATE TABLE tbArtigos_SubFamilias (
    inCodigo int NOT NULL,
    inFamilia int NOT NULL,
    teDescricao nvarchar(100) NULL,
    PRIMARY KEY (inFamilia, inCodigo)
);


-- Data da próxima inspeção periódica de uma viatura (VeiculosDal): o primeiro aniversário do livrete, desde a data de
-- referência (o dia 1 de um mês), em que cabe inspeção; tipo 10 (ligeiro de passageiros): aos 4 e aos 6 anos e todos
-- os anos desde os 8; os outros tipos: todos os anos desde o primeiro. N = anos do livrete até à data de referência.
GO
CREATE FUNCTION dbo.Gestoc_1005501_Data_Inspeccao (@DataLivrete datetime, @Tipo smallint, @DataReferencia datetime)
RETURNS datetime
AS
BEGIN
    RETURN DATEADD(year,
        CASE WHEN @Tipo = 10 AND ((DATEDIFF(month, @DataLivrete, @DataReferencia) + 11) / 12) <= 4 THEN 4
             WHEN @Tipo = 10 AND ((DATEDIFF(month, @DataLivrete, @DataReferencia) + 11) / 12) < 8 THEN ((DATEDIFF(month, @DataLivrete, @DataReferencia) + 11) / 12) + ((DATEDIFF(month, @DataLivrete, @DataReferencia) + 11) / 12) % 2
             WHEN ((DATEDIFF(month, @DataLivrete, @DataReferencia) + 11) / 12) < 1 THEN 1
             ELSE ((DATEDIFF(month, @DataLivrete, @DataReferencia) + 11) / 12)
        END, @DataLivrete)
END
GO

-- Colunas do portal nas tabelas que outras áreas criam (online; zensazo-4: tbVendas_Guias_Linhas e
-- tbVendas_Encomendas_Linhas; zensazo-5: tbWeb_*, tbViaturas*). tbUtilizadores e tbGruposUtilizadoresPaginas do
-- Portal das Oficinas são outras tabelas, da base de dados do portal: estão em Database/PortalDasOficinas.sql.
CREATE TABLE tbVendas_Guias_Linhas (
    inGuia_Numero int NULL,
    teGuia_Tipo nvarchar(10) NULL,
    inArtigo int NULL,
    teDescricao nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teUnidade nvarchar(255) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Com_Iva decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    byArmazem tinyint NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    loStock bit NULL,
    byOperador tinyint NULL,
    teProcesso nvarchar(255) NULL,
    byFilial tinyint NULL,
    loGuia_Entrada bit NULL,
    loGuia_Saida bit NULL,
    loDocumento_Entrada bit NULL,
    loDocumento_Saida bit NULL,
    loEncomenda_Entrada bit NULL,
    loEncomenda_Saida bit NULL,
    loServico_Interno bit NULL,
    loServico_Externo bit NULL,
    loSeparados bit NULL,
    loNumero_Serie bit NULL,
    loMovimentou_Stock bit NULL,
    loIntegrado bit NULL,
    loComprado bit NULL,
    loGenerico bit NULL,
    nuLargura decimal(18,4) NULL,
    nuAltura decimal(18,4) NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Segundo_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Terceiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quarto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quinto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Percentagem decimal(18,4) NULL,
    moDesconto_Linha_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Linha_Total_Valor decimal(18,4) NULL,
    nuDesconto_Comercial_Percentagem decimal(18,4) NULL,
    moDesconto_Comercial_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Comercial_Total_Valor decimal(18,4) NULL,
    moDesconto_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Total_Valor decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    inCentro int NULL,
    inMotivo_Isencao int NULL,
    teEncomenda_Tipo nvarchar(10) NULL,
    inEncomenda_Codigo int NULL,
    inEncomenda_Numero int NULL,
    tePosicao nvarchar(255) NULL,
    moPreco_Medio decimal(18,4) NULL,
    dhData_Execucao datetime NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    inDocumento_Numero int NULL,
    inDocumento_Codigo int NULL,
    dhData_Hora datetime NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    teCompra_Tipo nvarchar(10) NULL,
    inCompra_Numero int NULL,
    byCompras_Tipo tinyint NULL,
    byIntegracao_Tipo tinyint NULL,
    inEstado int NULL,
    inCodigo int NOT NULL,
    inNumero_Linha int NULL,
    inViatura int NULL,
    teComplementar_Serie nvarchar(255) NULL,
    byPosto_Integrador tinyint NULL,
    moCompra_Preco decimal(18,4) NULL,
    nuCompra_Desconto decimal(18,4) NULL,
    inCompra_Fornecedor int NULL,
    inCompras_Codigo int NULL,
    teRequisicao nvarchar(255) NULL,
    byVendedor tinyint NULL,
    teReferencia_Fornecedor nvarchar(255) NULL,
    loRequisitar bit NULL,
    inProduzido int NULL,
    loProducao bit NULL,
    inEquivalencia_Externa int NULL,
    loAcumulacao bit NULL,
    moRetencao decimal(18,4) NULL,
    nuRetencao_Taxa decimal(18,4) NULL,
    inFuncionario int NULL,
    teTempos nvarchar(255) NULL,
    nuTempo decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Real decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Unico decimal(18,4) NULL,
    loEnviado bit NULL,
    loAprovado bit NULL,
    inCodigo_Alteracao int NULL,
    inGuia_Codigo int NULL,
    meObservacoes nvarchar(max) NULL,
    PRIMARY KEY (inCodigo)
);
CREATE TABLE tbVendas_Encomendas_Linhas (
    inEncomenda_Numero int NULL,
    teEncomenda_Tipo nvarchar(10) NULL,
    inArtigo int NULL,
    teDescricao nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teUnidade nvarchar(255) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    inEntidade int NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    teReferencia_Fornecedor nvarchar(255) NULL,
    teProcesso nvarchar(255) NULL,
    nuAltura decimal(18,4) NULL,
    nuLargura decimal(18,4) NULL,
    byArmazem tinyint NULL,
    byOperador tinyint NULL,
    byFilial tinyint NULL,
    dhData_Hora datetime NULL,
    dhData datetime NULL,
    dhData_Execucao datetime NULL,
    loEncomenda_Entrada bit NULL,
    loStock bit NULL,
    loEncomenda_Saida bit NULL,
    loDocumento_Entrada bit NULL,
    loDocumento_Saida bit NULL,
    loServico_Interno bit NULL,
    loServico_Externo bit NULL,
    loSeparados bit NULL,
    loNumero_Serie bit NULL,
    loMovimentou_Stock bit NULL,
    loIntegrado bit NULL,
    loComprado bit NULL,
    loGenerico bit NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Segundo_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Terceiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quarto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quinto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Percentagem decimal(18,4) NULL,
    moDesconto_Linha_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Linha_Total_Valor decimal(18,4) NULL,
    nuDesconto_Comercial_Percentagem decimal(18,4) NULL,
    moDesconto_Comercial_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Comercial_Total_Valor decimal(18,4) NULL,
    moDesconto_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Total_Valor decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    moPreco_Medio decimal(18,4) NULL,
    inCentro int NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    inDocumento_Numero int NULL,
    inDocumento_Codigo int NULL,
    teGuia_Tipo nvarchar(10) NULL,
    inGuia_Numero int NULL,
    inGuia_Codigo int NULL,
    inMotivo_Isencao int NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    teRequisicao nvarchar(255) NULL,
    tePosicao nvarchar(255) NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    teCompra_Tipo nvarchar(10) NULL,
    inCompra_Numero int NULL,
    byCompras_Tipo tinyint NULL,
    byIntegracao_Tipo tinyint NULL,
    inEstado int NULL,
    inCodigo int NOT NULL,
    inNumero_Linha int NULL,
    loGuia_Entrada bit NULL,
    loGuia_Saida bit NULL,
    inViatura int NULL,
    teComplementar_Serie nvarchar(255) NULL,
    byPosto_Integrador tinyint NULL,
    moCompra_Preco decimal(18,4) NULL,
    nuCompra_Desconto decimal(18,4) NULL,
    inCompra_Fornecedor int NULL,
    inCompras_Codigo int NULL,
    byVendedor tinyint NULL,
    loRequisitar bit NULL,
    inProduzido int NULL,
    loProducao bit NULL,
    inEquivalencia_Externa int NULL,
    loAcumulacao bit NULL,
    moRetencao decimal(18,4) NULL,
    nuRetencao_Taxa decimal(18,4) NULL,
    inFuncionario int NULL,
    teTempos nvarchar(255) NULL,
    nuTempo decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Com_Iva decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Real decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Unico decimal(18,4) NULL,
    loEnviado bit NULL,
    loAprovado bit NULL,
    inCodigo_Alteracao int NULL,
    inEncomenda_Codigo int NULL,
    meObservacoes nvarchar(max) NULL,
    PRIMARY KEY (inCodigo)
);
CREATE TABLE tbWeb_Mensagens_Oficina (
    inCodigo int NOT NULL,
    inCliente int NULL,
    inDocumento_Numero int NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    dhData datetime NULL,
    byOperador tinyint NULL,
    teMensagem_Assunto nvarchar(100) NULL,
    teMensagem nvarchar(max) NULL,
    inTipo int NULL,
    loLida bit NULL,
    loAceite bit NULL,
    loBroadcast bit NULL,
    teSocketKey nvarchar(255) NULL,
    teProcesso nvarchar(50) NULL,
    inDossier int NULL,
    PRIMARY KEY (inCodigo)
);
CREATE TABLE tbViaturas_Marcas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(100) NULL,
    teCodigo_TORNEVAN nvarchar(20) NULL,
    teCatalogo nvarchar(50) NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);
CREATE TABLE tbViaturas_Modelos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(100) NULL,
    inMarca int NULL,
    teCodigo_TORNEVAN nvarchar(20) NULL,
    teCatalogo nvarchar(50) NULL,
    teCilindrada nvarchar(20) NULL,
    moValor_Estimado decimal(18,4) NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

-- ==== devolucoes ====

CREATE TABLE tbWeb_DEstados (
    Id int NOT NULL PRIMARY KEY,
    Descricao nvarchar(100) NULL,
    Ativo bit NULL,
    Operacional bit NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbWeb_DTiposIncidencia (
    Id int NOT NULL PRIMARY KEY,
    Descricao nvarchar(100) NULL,
    LimiteDias int NULL,
    Ativo bit NULL,
    TipoDocumentoGerar nvarchar(10) NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbWeb_DMotivosIncidencia (
    Id int NOT NULL PRIMARY KEY,
    Descricao nvarchar(100) NULL,
    TipoIncidencia int NULL,
    Ativo bit NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbWeb_DIncidencias (
    Id int NOT NULL PRIMARY KEY,
    NumeroDocumento int NULL,
    TipoDocumento nvarchar(10) NULL,
    Linha int NULL,
    Referencia nvarchar(50) NULL,
    DescricaoReferencia nvarchar(255) NULL,
    TipoIncidencia int NULL,
    MotivoIncidencia int NULL,
    Cliente int NULL,
    Estado int NULL,
    Quantidade decimal(18,4) NULL,
    Ativo bit NULL,
    Observacoes nvarchar(max) NULL,
    TipoDocumentoGerado nvarchar(10) NULL,
    NumeroDocumentoGerado int NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL,
    TipoDocumentoPreDevolucaoGerado nvarchar(10) NULL,
    NumeroDocumentoPreDevolucaoGerado int NULL,
    TipoDocumentoDevolucaoGerado nvarchar(10) NULL,
    NumeroDocumentoDevolucaoGerado int NULL,
    TipoDocumentoCreditoClienteGerado nvarchar(10) NULL,
    NumeroDocumentoCreditoClienteGerado int NULL,
    TipoDocumentoCreditoFornecedorGerado nvarchar(10) NULL,
    NumeroDocumentoCreditoFornecedorGerado int NULL
);

CREATE TABLE tbWeb_DConteudoIncidencias (
    Id int NOT NULL PRIMARY KEY,
    Incidencia int NULL,
    Caminho nvarchar(500) NULL,
    Estado int NULL,
    Observacoes nvarchar(max) NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL,
    GuidUnico nvarchar(50) NULL
);

CREATE TABLE tbWeb_DHistoricoIncidencias (
    Id int NOT NULL PRIMARY KEY,
    IdIncidencia int NULL,
    Estado int NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbWeb_DGruposUtilizadores (
    Id int NOT NULL PRIMARY KEY,
    Descricao nvarchar(100) NULL,
    Ativo bit NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbWeb_DEstadosGruposUtilizador (
    Id int NOT NULL PRIMARY KEY,
    Estado int NULL,
    GruposUtilizador int NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbWeb_DEstadosIncidencia (
    Id int NOT NULL PRIMARY KEY,
    Estado int NULL,
    TipoIncidencia int NULL,
    GeraDocumentoIncidencia bit NULL,
    TipoDocumentoIncidencia nvarchar(10) NULL,
    TransfereStockArmazem bit NULL,
    TipoDocumentoTransfereStockArmazem nvarchar(10) NULL,
    PerguntaArmazem bit NULL,
    GeraPreDevolucao bit NULL,
    TipoDocumentoPreDevolucao nvarchar(10) NULL,
    GeraDevolucaoFornecedor bit NULL,
    TipoDocumentoDevolucaoFornecedor nvarchar(10) NULL,
    GeraCreditoCliente bit NULL,
    GeraCreditoFornecedor bit NULL,
    TransfereStock bit NULL,
    TipoDocumentoTransfereStock nvarchar(10) NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbWeb_DEstadosIncidenciaFlow (
    Id int NOT NULL PRIMARY KEY,
    TipoIncidencia int NULL,
    Estado int NULL,
    EstadoFlow int NULL,
    UtilizadorCriacao int NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao int NULL,
    DataAlteracao datetime NULL
);

CREATE TABLE tbWeb_DUtilizadores (
    Id int NOT NULL PRIMARY KEY,
    IdCliente int NULL,
    IdGrupoUtilizador int NULL,
    Utilizador nvarchar(50) NULL,
    SenhaAcesso nvarchar(100) NULL,
    UltimoAcesso datetime NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    Filial int NULL
);


CREATE TABLE tbMarcas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    loWeb bit NULL,
    inTecdoc int NULL,
    inOrdem int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbCompras_Cabecalhos (
    teDocumento_Tipo nvarchar(10) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inEstado int NULL,
    inFornecedor int NULL,
    inEntidade int NULL,
    teNome nvarchar(255) NULL,
    dhData_Emissao datetime NULL,
    dhData_Execucao datetime NULL,
    moTotal_Descontado decimal(18,4) NULL,
    moTotal_Liquido decimal(18,4) NULL,
    byFilial int NULL,
    byOperador int NULL,
    teCodigo_Postal nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    teDocumento_Fornecedor nvarchar(255) NULL,
    teFecho_Tipo nvarchar(255) NULL,
    byArmazem int NULL,
    byCondicao_Pagamento int NULL,
    byExpedicao int NULL,
    byMoeda int NULL,
    byRubrica int NULL,
    byTipo int NULL,
    dhData_Carga datetime NULL,
    dhData_Descarga datetime NULL,
    dhData_Liquidacao datetime NULL,
    dhData_Prevista_Entrega datetime NULL,
    dhData_Vencimento datetime NULL,
    dhHora_Carga datetime NULL,
    dhHora_Descarga datetime NULL,
    inAutorizador int NULL,
    inExportacao int NULL,
    inFecho_Numero int NULL,
    inMotivo int NULL,
    inMotivo_Isencao int NULL,
    inPrecos_Imprimiu int NULL,
    inRota int NULL,
    inTesouraria_Numero int NULL,
    inVersao int NULL,
    loImprime bit NULL,
    loLiquidado bit NULL,
    loTransporte_Imprime bit NULL,
    meGarantia nvarchar(max) NULL,
    meMensagem nvarchar(max) NULL,
    meObservacoes nvarchar(max) NULL,
    meRosto nvarchar(max) NULL,
    moAcerto decimal(18,4) NULL,
    moAdiantamento decimal(18,4) NULL,
    moTotal_Desconto decimal(18,4) NULL,
    moTotal_Iva decimal(18,4) NULL,
    moTotal_Iva_Portes decimal(18,4) NULL,
    moTotal_Mercadoria decimal(18,4) NULL,
    moTotal_Portes decimal(18,4) NULL,
    moTotal_Servicos_Externos decimal(18,4) NULL,
    moTotal_Servicos_Internos decimal(18,4) NULL,
    nuCambio float NULL,
    nuDesconto_Comercial float NULL,
    teAlteracoes nvarchar(255) NULL,
    teAssinatura nvarchar(255) NULL,
    teAssinatura_Dados nvarchar(255) NULL,
    teCodigo_Identificacao_AT nvarchar(255) NULL,
    teCodigo_Unico nvarchar(255) NULL,
    teExpedicao_Descricao nvarchar(255) NULL,
    teLocal_Carga nvarchar(255) NULL,
    teLocal_Descarga nvarchar(255) NULL,
    teLocalidade nvarchar(255) NULL,
    teMorada nvarchar(255) NULL,
    teSerie nvarchar(255) NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE tbFuncionarios_Grupos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    teCor nvarchar(255) NULL,
    teSigla nvarchar(255) NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbFuncionarios_Funcionario_Grupo (
    inFuncionario int NOT NULL,
    inGrupo int NOT NULL,
    PRIMARY KEY (inFuncionario, inGrupo)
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
    inMotivo_Ocupacao int NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL
);


CREATE TABLE tbWeb_NotificacoesRelatorios (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Nome nvarchar(100) NULL,
    CaminhoReport nvarchar(255) NULL,
    ModeloHtml nvarchar(255) NULL,
    Html nvarchar(max) NULL
);

CREATE TABLE tbWeb_NotificacoesAgenda (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdRelatorio int NULL,
    IdEmpresa int NULL,
    IdGruposFuncionarios int NULL,
    IdFuncionarios int NULL,
    EmailGeral nvarchar(255) NULL,
    SqlWeekDay int NULL,
    HoraEnvio datetime NULL
);

CREATE TABLE tbWeb_CheckUpGrupos (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Descricao nvarchar(100) NULL,
    Ordem int NULL,
    Ativo bit NULL
);

CREATE TABLE tbWeb_CheckUpItem (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Ordem nvarchar(10) NULL,
    Descricao nvarchar(255) NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    IdGrupo int NULL
);

CREATE TABLE tbWeb_DocumentoCheckUpcab (
    DocNumero int NOT NULL,
    DocTipo nvarchar(10) NOT NULL,
    Matricula nvarchar(20) NULL,
    TextoLivre nvarchar(max) NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    AvisosReparacao nvarchar(max) NULL,
    PRIMARY KEY (DocNumero, DocTipo)
);

CREATE TABLE tbWeb_DocumentoCheckUpLin (
    DocNumero int NOT NULL,
    DocTipo nvarchar(10) NOT NULL,
    IdCheckUpItem int NOT NULL,
    Valor1 int NULL,
    Valor2 nvarchar(255) NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    PRIMARY KEY (DocNumero, DocTipo, IdCheckUpItem)
);

CREATE TABLE tbWeb_ServicoGrupo (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Designacao nvarchar(100) NULL,
    Ordem int NULL,
    Ativo bit NULL
);

CREATE TABLE tbWeb_ServicoItem (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdGrupo int NULL,
    Referencia nvarchar(50) NULL,
    Designacao nvarchar(255) NULL,
    ReferenciaGestoc nvarchar(50) NULL,
    Ativo bit NULL
);

CREATE TABLE tbWeb_ServicoItemOR (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdServico int NULL,
    DocTipo nvarchar(10) NULL,
    DocNum int NULL,
    Referencia nvarchar(50) NULL,
    Designacao nvarchar(255) NULL,
    Estado nvarchar(20) NULL,
    CodigoTransacao nvarchar(50) NULL,
    ReferenciaGestoc nvarchar(50) NULL,
    Ativo bit NULL,
    DataCriacao datetime NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    Ordem smallint NULL,
    Observacao nvarchar(max) NULL
);



-- ==== varios ====






CREATE TABLE tbCompras_Linhas (
    inCodigo int NOT NULL,
    nuQuantidade decimal(18,4) NULL,
    loDocumento_Entrada bit NULL,
    loDocumento_Saida bit NULL,
    loEncomenda_Entrada bit NULL,
    loEncomenda_Saida bit NULL,
    loGuia_Entrada bit NULL,
    loGuia_Saida bit NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teUnidade nvarchar(255) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    inArtigo int NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    byArmazem int NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    loStock bit NULL,
    byOperador int NULL,
    dhData_Hora datetime NULL,
    teProcesso nvarchar(255) NULL,
    byFilial int NULL,
    teReferencia_Fornecedor nvarchar(255) NULL,
    dhData_Execucao datetime NULL,
    loServico_Interno bit NULL,
    loServico_Externo bit NULL,
    loSeparados bit NULL,
    loNumero_Serie bit NULL,
    loMovimentou_Stock bit NULL,
    loIntegrado bit NULL,
    loGenerico bit NULL,
    nuLargura decimal(18,4) NULL,
    nuAltura decimal(18,4) NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Segundo_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Terceiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quarto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quinto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Percentagem decimal(18,4) NULL,
    moDesconto_Linha_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Linha_Total_Valor decimal(18,4) NULL,
    nuDesconto_Comercial_Percentagem decimal(18,4) NULL,
    moDesconto_Comercial_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Comercial_Total_Valor decimal(18,4) NULL,
    moDesconto_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Total_Valor decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    inMotivo_Isencao int NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    teGuia_Tipo nvarchar(255) NULL,
    inGuia_Codigo int NULL,
    inGuia_Numero int NULL,
    teEncomenda_Tipo nvarchar(255) NULL,
    inEncomenda_Codigo int NULL,
    inEncomenda_Numero int NULL,
    tePosicao nvarchar(255) NULL,
    moPreco_Medio decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Com_Iva decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    teDescricao nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    byVendas_Tipo int NULL,
    inVenda_Numero int NULL,
    teVenda_Tipo nvarchar(255) NULL,
    inNumero_Linha int NULL,
    inViatura int NULL,
    teComplementar_Serie nvarchar(255) NULL,
    byIntegracao_Tipo int NULL,
    byPosto_Integrador int NULL,
    inVendas_Codigo int NULL,
    loVendido bit NULL,
    moVenda_Preco decimal(18,4) NULL,
    inVenda_Cliente int NULL,
    byVendedor int NULL,
    inEquivalencia_Externa int NULL,
    loAcumulacao bit NULL,
    moPreco_Total_Descontado_Portes decimal(18,4) NULL,
    inVestuario int NULL,
    loPreco_Atualizado bit NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    inArtigo_Debitar int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbCompras_Guias_Linhas (
    inCodigo int NOT NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teUnidade nvarchar(255) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Com_Iva decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    teGuia_Tipo nvarchar(255) NULL,
    inGuia_Numero int NULL,
    inArtigo int NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    byArmazem int NULL,
    nuQuantidade decimal(18,4) NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    loStock bit NULL,
    byOperador int NULL,
    teProcesso nvarchar(255) NULL,
    byFilial int NULL,
    loGuia_Entrada bit NULL,
    loGuia_Saida bit NULL,
    loDocumento_Entrada bit NULL,
    loDocumento_Saida bit NULL,
    loEncomenda_Entrada bit NULL,
    loEncomenda_Saida bit NULL,
    loServico_Interno bit NULL,
    loServico_Externo bit NULL,
    loSeparados bit NULL,
    loNumero_Serie bit NULL,
    loMovimentou_Stock bit NULL,
    loIntegrado bit NULL,
    loGenerico bit NULL,
    nuLargura decimal(18,4) NULL,
    nuAltura decimal(18,4) NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Segundo_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Terceiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quarto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quinto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Percentagem decimal(18,4) NULL,
    moDesconto_Linha_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Linha_Total_Valor decimal(18,4) NULL,
    nuDesconto_Comercial_Percentagem decimal(18,4) NULL,
    moDesconto_Comercial_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Comercial_Total_Valor decimal(18,4) NULL,
    moDesconto_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Total_Valor decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    inMotivo_Isencao int NULL,
    teEncomenda_Tipo nvarchar(255) NULL,
    inEncomenda_Codigo int NULL,
    inEncomenda_Numero int NULL,
    tePosicao nvarchar(255) NULL,
    moPreco_Medio decimal(18,4) NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inDocumento_Codigo int NULL,
    dhData_Execucao datetime NULL,
    byVendas_Tipo int NULL,
    inVenda_Numero int NULL,
    teVenda_Tipo nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    inNumero_Linha int NULL,
    inViatura int NULL,
    teComplementar_Serie nvarchar(255) NULL,
    byIntegracao_Tipo int NULL,
    byPosto_Integrador int NULL,
    inVendas_Codigo int NULL,
    loVendido bit NULL,
    moVenda_Preco decimal(18,4) NULL,
    inVenda_Cliente int NULL,
    dhData_Hora datetime NULL,
    byVendedor int NULL,
    teReferencia_Fornecedor nvarchar(255) NULL,
    inEquivalencia_Externa int NULL,
    loAcumulacao bit NULL,
    moPreco_Total_Descontado_Portes decimal(18,4) NULL,
    inVestuario int NULL,
    loPreco_Atualizado bit NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    inArtigo_Debitar int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbCompras_Encomendas_Linhas (
    inCodigo int NOT NULL,
    inEntidade int NULL,
    inEncomenda_Numero int NULL,
    inArtigo int NULL,
    teEncomenda_Tipo nvarchar(255) NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    teReferencia_Fornecedor nvarchar(255) NULL,
    teProcesso nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    nuAltura decimal(18,4) NULL,
    nuLargura decimal(18,4) NULL,
    byArmazem int NULL,
    byOperador int NULL,
    byFilial int NULL,
    dhData_Hora datetime NULL,
    dhData datetime NULL,
    dhData_Execucao datetime NULL,
    loEncomenda_Entrada bit NULL,
    loStock bit NULL,
    loEncomenda_Saida bit NULL,
    loDocumento_Entrada bit NULL,
    loDocumento_Saida bit NULL,
    loServico_Interno bit NULL,
    loServico_Externo bit NULL,
    loSeparados bit NULL,
    loNumero_Serie bit NULL,
    loMovimentou_Stock bit NULL,
    loIntegrado bit NULL,
    loGenerico bit NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Segundo_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Terceiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quarto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quinto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Percentagem decimal(18,4) NULL,
    moDesconto_Linha_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Linha_Total_Valor decimal(18,4) NULL,
    nuDesconto_Comercial_Percentagem decimal(18,4) NULL,
    moDesconto_Comercial_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Comercial_Total_Valor decimal(18,4) NULL,
    moDesconto_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Total_Valor decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    moPreco_Medio decimal(18,4) NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inDocumento_Codigo int NULL,
    teGuia_Tipo nvarchar(255) NULL,
    inGuia_Numero int NULL,
    inGuia_Codigo int NULL,
    inMotivo_Isencao int NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    tePosicao nvarchar(255) NULL,
    byVendas_Tipo int NULL,
    inVenda_Numero int NULL,
    teVenda_Tipo nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teUnidade nvarchar(255) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    inNumero_Linha int NULL,
    loGuia_Entrada bit NULL,
    loGuia_Saida bit NULL,
    inViatura int NULL,
    teComplementar_Serie nvarchar(255) NULL,
    byIntegracao_Tipo int NULL,
    byPosto_Integrador int NULL,
    inVendas_Codigo int NULL,
    loVendido bit NULL,
    moVenda_Preco decimal(18,4) NULL,
    inVenda_Cliente int NULL,
    byVendedor int NULL,
    inEquivalencia_Externa int NULL,
    loAcumulacao bit NULL,
    moPreco_Total_Descontado_Portes decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Com_Iva decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    inVestuario int NULL,
    loPreco_Atualizado bit NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    inArtigo_Debitar int NULL,
    PRIMARY KEY (inCodigo)
);


CREATE TABLE tbCCForDocumentos (
    teCodigo nvarchar(50) NOT NULL,
    teIntegracao_Interna_Documentos nvarchar(255) NULL,
    inNumerador int NULL,
    teFiliais_Numeradores nvarchar(255) NULL,
    teNumExterno nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    byTipo int NULL,
    inResumo_Sinal int NULL,
    PRIMARY KEY (teCodigo)
);

CREATE TABLE tbRemocoes (
    dhData datetime NULL,
    teDocumento_tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    byOperador int NULL,
    dhData_Documento datetime NULL,
    inEntidade int NULL,
    moTotal decimal(18,4) NULL,
    loLiquidado bit NULL
);


CREATE TABLE tbOperadores_Perfil (
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL
);


CREATE TABLE tbOcupacoes (
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL,
    teCor nvarchar(255) NULL,
    webOrdem int NULL
);

CREATE TABLE tbFuncionarios_Ocupacoes (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    inFuncionario int NULL,
    inOcupacao int NULL,
    dhData datetime NULL
);


CREATE TABLE tbRotas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    teFilial nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViaturas (
    teMatricula nvarchar(20) NOT NULL,
    inMarca int NULL,
    teMarca nvarchar(50) NULL,
    inModelo int NULL,
    teModelo nvarchar(100) NULL,
    teTipo nvarchar(50) NULL,
    inProprietario int NULL,
    teNome nvarchar(255) NULL,
    teMorada nvarchar(255) NULL,
    teContribuinte nvarchar(20) NULL,
    teContacto nvarchar(50) NULL,
    meObservacoes nvarchar(max) NULL,
    teMail nvarchar(100) NULL,
    teChassi nvarchar(50) NULL,
    teCilindrada nvarchar(20) NULL,
    dhData_Livrete datetime NULL,
    dhData_Matricula datetime NULL,
    teCor nvarchar(50) NULL,
    teCombustivel nvarchar(50) NULL,
    byAmbito tinyint NULL,
    loInactivo bit NULL,
    inSituacao int NULL,
    teVersao nvarchar(100) NULL,
    inPortas_Numero int NULL,
    teNumero_Motor nvarchar(50) NULL,
    teSMS nvarchar(20) NULL,
    teTelefone nvarchar(20) NULL,
    inLocalidade int NULL,
    inCodigo_Postal int NULL,
    teLivrete nvarchar(50) NULL,
    loAutorizo_Transmissao_Dados bit NULL,
    dhData_Criacao datetime NULL,
    dhUltimo_Documento_Data datetime NULL,
    teUltimo_Documento_Tipo nvarchar(10) NULL,
    inUltimo_Documento_Numero int NULL,
    teTitulo nvarchar(50) NULL,
    dhData_Titulo datetime NULL,
    teRequisicao nvarchar(50) NULL,
    dhData_Requisicao datetime NULL,
    teFecho_Tipo nvarchar(10) NULL,
    inFecho_Numero int NULL,
    teComplementar_1 nvarchar(100) NULL,
    teComplementar_2 nvarchar(100) NULL,
    teComplementar_3 nvarchar(100) NULL,
    teComplementar_4 nvarchar(100) NULL,
    teComplementar_5 nvarchar(100) NULL,
    teComplementar_6 nvarchar(100) NULL,
    teComplementar_7 nvarchar(100) NULL,
    teComplementar_8 nvarchar(100) NULL,
    teComplementar_9 nvarchar(100) NULL,
    teComplementar_10 nvarchar(100) NULL,
    teComplementar_11 nvarchar(100) NULL,
    teComplementar_12 nvarchar(100) NULL,
    teComplementar_13 nvarchar(100) NULL,
    teComplementar_14 nvarchar(100) NULL,
    teComplementar_15 nvarchar(100) NULL,
    teComplementar_16 nvarchar(100) NULL,
    teComplementar_17 nvarchar(100) NULL,
    teComplementar_18 nvarchar(100) NULL,
    teComplementar_19 nvarchar(100) NULL,
    teVariante nvarchar(100) NULL,
    teApolice_Numero nvarchar(50) NULL,
    teCompanhia nvarchar(100) NULL,
    teMediador_Seguro nvarchar(100) NULL,
    teContacto_Mediador_Seguro nvarchar(50) NULL,
    teBilhete_Identidade nvarchar(20) NULL,
    dhBilhete_Identidade_Data datetime NULL,
    teBilhete_Identidade_Arquivo nvarchar(100) NULL,
    teConta nvarchar(20) NULL,
    loInterna bit NULL,
    dhData_Nascimento datetime NULL,
    inArtigo int NULL,
    teAutoData nvarchar(50) NULL,
    byContacto_Preferencial tinyint NULL,
    byFilial tinyint NULL,
    moPreco_Custo decimal(18,4) NULL,
    moPreco_Venda decimal(18,4) NULL,
    dhData_Venda datetime NULL,
    dhData_Modelo_Unico datetime NULL,
    inEstado int NULL,
    dhData_Alteracao datetime NULL,
    tePeriodicidade nvarchar(50) NULL,
    teQuilometros nvarchar(20) NULL,
    teQuilometros_Media nvarchar(20) NULL,
    inPneu_Dianteiro_Marca int NULL,
    tePneu_Dianteiro_Largura nvarchar(10) NULL,
    tePneu_Dianteiro_Altura nvarchar(10) NULL,
    tePneu_Dianteiro_Jante nvarchar(10) NULL,
    tePneu_Dianteiro_Indice_Carga nvarchar(10) NULL,
    tePneu_Dianteiro_Indice_Velocidade nvarchar(10) NULL,
    inPneu_Traseiro_Marca int NULL,
    tePneu_Traseiro_Largura nvarchar(10) NULL,
    tePneu_Traseiro_Altura nvarchar(10) NULL,
    tePneu_Traseiro_Jante nvarchar(10) NULL,
    tePneu_Traseiro_Indice_Carga nvarchar(10) NULL,
    tePneu_Traseiro_Indice_Velocidade nvarchar(10) NULL,
    teQuilometros_Media_Previstos nvarchar(20) NULL,
    inSeguradora int NULL,
    inCodigo int NULL,
    PRIMARY KEY (teMatricula)
);

CREATE TABLE tbViaturas_Cilindradas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    inArtigo int NULL,
    inArtigo_IUC int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViatura_Propostas (
    inDocumento_Numero int NOT NULL,
    teDocumento_Tipo nvarchar(10) NOT NULL,
    byTipo tinyint NULL,
    inEstado int NULL,
    inArtigo int NULL,
    teDesignacao nvarchar(255) NULL,
    teCaminhoImagem nvarchar(255) NULL,
    inMarcaProposta int NULL,
    inModeloProposta int NULL,
    inSerieProposta int NULL,
    moValorProposta decimal(18,4) NULL,
    moDescontoProposta decimal(18,4) NULL,
    moValorDocumentacao decimal(18,4) NULL,
    moDescontoDocumentacao decimal(18,4) NULL,
    teMatriculaRetoma nvarchar(255) NULL,
    teQuilometrosRetoma nvarchar(255) NULL,
    teCorRetoma nvarchar(255) NULL,
    teObservacoesRetoma nvarchar(255) NULL,
    inMarcaRetoma int NULL,
    inModeloRetoma int NULL,
    inSerieRetoma int NULL,
    moValorRetoma decimal(18,4) NULL,
    moDescontoRetoma decimal(18,4) NULL,
    dhData_MatriculaRetoma datetime NULL,
    dhData_Contacto datetime NULL,
    teCor_Viatura_Proposta nvarchar(255) NULL,
    teObservacoesCliente nvarchar(255) NULL,
    moValorISV decimal(18,4) NULL,
    teCilindrada nvarchar(255) NULL,
    inFinanceira int NULL,
    loIUC bit NULL,
    loSegunda_Chave bit NULL,
    loLivro_Revisoes bit NULL,
    loManuais bit NULL,
    loVendida bit NULL,
    teFatura_SMG nvarchar(255) NULL,
    teNumero_Contrato_Credito nvarchar(255) NULL,
    teGarantia_Fabrica nvarchar(255) NULL,
    teCodigo_Chave nvarchar(255) NULL,
    moValorIUC decimal(18,4) NULL,
    teMarcaRetoma nvarchar(255) NULL,
    teModeloRetoma nvarchar(255) NULL,
    teSerieRetoma nvarchar(255) NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE tbWeb_Motivos_Incidecias (
    inRegisto int NULL,
    teDescricao nvarchar(255) NULL
);

CREATE TABLE tbWeb_Viaturas (
    inRegisto int NULL,
    teMatricula nvarchar(255) NULL,
    dhDataSaida datetime NULL,
    dhDataEntrada datetime NULL,
    byOperador int NULL,
    teOperador nvarchar(255) NULL,
    inTempo int NULL,
    inKmInicio int NULL,
    inKmFim int NULL,
    byFilial int NULL,
    teObservacoes_Iniciais nvarchar(255) NULL,
    teObservacoes_Finais nvarchar(255) NULL,
    teObservacoes_Resumo nvarchar(255) NULL
);

CREATE TABLE tbWeb_Viaturas_Documentos (
    inCodigo int NULL,
    byRegisto_Viatura int NULL,
    inDocumento_Numero int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    teMatricula_Transbordo nvarchar(255) NULL
);

CREATE TABLE tbWeb_Viaturas_Documentos_Temp (
    inCodigo int NULL,
    teMatricula nvarchar(255) NULL,
    byOperador int NULL,
    inDocumento_Numero int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    dhData_Criacao datetime NULL
);

CREATE TABLE tbWebViaturas_Combustivel_Conteudo (
    inRegisto int NULL,
    inRegistoCombustivel int NULL,
    teCaminho nvarchar(255) NULL,
    teDesignacao nvarchar(255) NULL
);

CREATE TABLE tbWebViaturas_Incidencias (
    inRegisto int NULL,
    teMatricula nvarchar(255) NULL,
    inMotivo int NULL,
    teObservacoes nvarchar(255) NULL,
    byOperador int NULL,
    dhData datetime NULL
);

CREATE TABLE tbWebViaturas_Incidencias_Conteudo (
    inRegisto int NULL,
    inIncidencia int NULL,
    teCaminho nvarchar(255) NULL,
    teDesignacao nvarchar(255) NULL
);

CREATE TABLE tbWebViaturas_Manutencoes (
    inRegisto int NULL,
    teMatricula nvarchar(255) NULL,
    dhDataSaida datetime NULL,
    dhDataEntrada datetime NULL,
    byOperador int NULL,
    teOperador nvarchar(255) NULL,
    inKmInicio int NULL,
    inKmFim int NULL,
    byFilial int NULL,
    teObservacoes_Manutencao nvarchar(255) NULL,
    loAtivo bit NULL
);

CREATE TABLE tbWebViaturas_Manutencoes_Conteudo (
    inRegisto int NULL,
    inManutencao int NULL,
    teCaminho nvarchar(255) NULL,
    teDesignacao nvarchar(255) NULL
);


CREATE TABLE tbIva (
    byCodigo int NOT NULL,
    nuTaxa float NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (byCodigo)
);

CREATE TABLE tbFamilias (
    inCodigo int NOT NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    inOrdem int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbSubFamilias (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    inFamilia int NOT NULL,
    inOrdem int NULL,
    PRIMARY KEY (inCodigo, inFamilia)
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

CREATE TABLE tbEquivalencias_Internas (
    inArtigo int NULL,
    inComponente int NULL
);

CREATE TABLE tbWebS_CatalogosArtigos (
    inCodigo int NOT NULL,
    inArtigo int NULL,
    teMatricula nvarchar(20) NULL,
    nuStock decimal(18,4) NULL,
    teCampo1 nvarchar(255) NULL,
    teCampo2 nvarchar(255) NULL,
    teCampo3 nvarchar(255) NULL,
    teCampo4 nvarchar(255) NULL,
    teCampo5 nvarchar(255) NULL,
    teCampo6 nvarchar(255) NULL,
    teCampo7 nvarchar(255) NULL,
    teCampo8 nvarchar(255) NULL,
    teCampo9 nvarchar(255) NULL,
    teCampo10 nvarchar(255) NULL,
    teCampo11 nvarchar(255) NULL,
    teCampo12 nvarchar(255) NULL,
    teCampo13 nvarchar(255) NULL,
    teCampo14 nvarchar(255) NULL,
    teCampo15 nvarchar(255) NULL,
    teCampo16 nvarchar(255) NULL,
    teCampo17 nvarchar(255) NULL,
    teCampo18 nvarchar(255) NULL,
    teCampo19 nvarchar(255) NULL,
    teCampo20 nvarchar(255) NULL,
    dhData datetime NULL,
    teUtilizador nvarchar(50) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbWebS_CatalogosDefinicoes (
    inFamilia int NOT NULL,
    inSubFamilia int NOT NULL,
    teCodigo nvarchar(20) NULL,
    inContador int NULL,
    inPeso int NULL,
    teTitulo1 nvarchar(100) NULL,
    teTitulo2 nvarchar(100) NULL,
    teTitulo3 nvarchar(100) NULL,
    teTitulo4 nvarchar(100) NULL,
    teTitulo5 nvarchar(100) NULL,
    teTitulo6 nvarchar(100) NULL,
    teTitulo7 nvarchar(100) NULL,
    teTitulo8 nvarchar(100) NULL,
    teTitulo9 nvarchar(100) NULL,
    teTitulo10 nvarchar(100) NULL,
    teTitulo11 nvarchar(100) NULL,
    teTitulo12 nvarchar(100) NULL,
    teTitulo13 nvarchar(100) NULL,
    teTitulo14 nvarchar(100) NULL,
    teTitulo15 nvarchar(100) NULL,
    teTitulo16 nvarchar(100) NULL,
    teTitulo17 nvarchar(100) NULL,
    teTitulo18 nvarchar(100) NULL,
    teTitulo19 nvarchar(100) NULL,
    teTitulo20 nvarchar(100) NULL,
    loAtiva1 bit NULL,
    loAtiva2 bit NULL,
    loAtiva3 bit NULL,
    loAtiva4 bit NULL,
    loAtiva5 bit NULL,
    loAtiva6 bit NULL,
    loAtiva7 bit NULL,
    loAtiva8 bit NULL,
    loAtiva9 bit NULL,
    loAtiva10 bit NULL,
    loAtiva11 bit NULL,
    loAtiva12 bit NULL,
    loAtiva13 bit NULL,
    loAtiva14 bit NULL,
    loAtiva15 bit NULL,
    loAtiva16 bit NULL,
    loAtiva17 bit NULL,
    loAtiva18 bit NULL,
    loAtiva19 bit NULL,
    loAtiva20 bit NULL,
    loStd bit NULL,
    teDescricaoStd nvarchar(255) NULL,
    loCustoJusto bit NULL,
    teDescricaoCustoJusto nvarchar(255) NULL,
    loEbay bit NULL,
    teDescricaoEbay nvarchar(255) NULL,
    dhData datetime NULL,
    teUtilizador nvarchar(50) NULL,
    teDescricaoFrances nvarchar(255) NULL,
    loMilAnuncios bit NULL,
    teDescricaoMilAnuncios nvarchar(255) NULL,
    teDescricaoEspanhol nvarchar(255) NULL,
    PRIMARY KEY (inFamilia, inSubFamilia)
);

CREATE TABLE tbWebS_ArtigosImagens (
    inArtigo int NOT NULL,
    inOrdem int NOT NULL,
    teCaminho nvarchar(255) NULL,
    dhData datetime NULL,
    teUtilizador nvarchar(50) NULL,
    PRIMARY KEY (inArtigo, inOrdem)
);

CREATE TABLE tbWebS_PublicacoesArtigos (
    inArtigo int NOT NULL,
    inPublicacao int NOT NULL,
    teCodigo nvarchar(50) NULL,
    dhData datetime NULL,
    teUtilizador nvarchar(50) NULL,
    PRIMARY KEY (inArtigo, inPublicacao)
);


CREATE TABLE tbTemp_Clientes (
    inCodigo int NULL,
    imImagem varbinary(max) NULL
);

CREATE TABLE tbAmbitos (
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL
);

CREATE TABLE tbArmazens (
    byCodigo int NOT NULL,
    byFilial int NULL,
    loInactivo bit NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (byCodigo)
);



-- ==== zensazo-1 ====

CREATE TABLE tbActividades (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);


CREATE TABLE tbArmazens_Fornecedores_Internos (
    byArmazem int NOT NULL,
    inFornecedor int NOT NULL,
    PRIMARY KEY (byArmazem, inFornecedor)
);

-- tbArtigos: declared above; the columns this area also names

CREATE TABLE tbArtigos_Arrumo (
    byArmazem int NOT NULL,
    inArtigo int NOT NULL,
    inLocalizacao int NOT NULL,
    dhData_Alteracao datetime NULL,
    loPrincipal bit NULL,
    nuStock float NULL,
    PRIMARY KEY (byArmazem, inArtigo, inLocalizacao)
);

CREATE TABLE tbArtigos_Associados (
    inArtigo int NOT NULL,
    inArtigo_Associado int NOT NULL,
    nuQuantidade float NULL,
    PRIMARY KEY (inArtigo, inArtigo_Associado)
);

CREATE TABLE tbArtigos_Caracteristicas (
    inNumero int NOT NULL,
    inArtigo int NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inNumero)
);

CREATE TABLE tbArtigos_Classificacoes (
    inCodigo int NOT NULL,
    teDesignacao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);


CREATE TABLE tbArtigos_Relacionados (
    inArtigo int NOT NULL,
    inArtigo_Relacionado int NOT NULL,
    PRIMARY KEY (inArtigo, inArtigo_Relacionado)
);

CREATE TABLE tbAvaliacoes (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbCabecalhos_Servicos (
    teDocumento_Tipo nvarchar(50) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inServico int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero, inServico)
);

CREATE TABLE tbCabecalhos_checklist (
    teDocumento_tipo nvarchar(50) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inParteViatura int NOT NULL,
    teObservacoes nvarchar(255) NULL,
    PRIMARY KEY (teDocumento_tipo, inDocumento_Numero, inParteViatura)
);

CREATE TABLE tbCanal_Venda (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbCatalogacao (
    inCatalogo int NOT NULL,
    inArtigo int NOT NULL,
    PRIMARY KEY (inCatalogo, inArtigo)
);

CREATE TABLE tbCatalogos (
    inCodigo int NOT NULL,
    teReferencia1 nvarchar(255) NULL,
    teReferencia2 nvarchar(255) NULL,
    teReferencia3 nvarchar(255) NULL,
    teReferencia4 nvarchar(255) NULL,
    teReferencia5 nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbCategorias (
    teCodigo nvarchar(50) NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (teCodigo)
);

-- tbCCCliDocumentos: declared above; the columns this area also names

CREATE TABLE tbCCCliDocumentosLock (
    teCodigo nvarchar(50) NOT NULL,
    lock bit NULL,
    PRIMARY KEY (teCodigo)
);

-- tbCCCliHistorico: declared above; the columns this area also names

CREATE TABLE tbCCCliLinhas (
    teCabTipo nvarchar(50) NOT NULL,
    inCabNumero int NOT NULL,
    inLinha int NOT NULL,
    teDocTipo nvarchar(255) NULL,
    inDocNumero int NULL,
    moValor decimal(18,4) NULL,
    PRIMARY KEY (teCabTipo, inCabNumero, inLinha)
);

-- tbCCCliPendentes: declared above; the columns this area also names


CREATE TABLE tbCCForDocumentosLock (
    teCodigo nvarchar(50) NOT NULL,
    lock bit NULL,
    PRIMARY KEY (teCodigo)
);

-- tbCCForHistorico: declared above; the columns this area also names

-- tbCCForPendentes: declared above; the columns this area also names

CREATE TABLE tbCCOutDocumentos (
    teCodigo nvarchar(50) NOT NULL,
    teDescricao nvarchar(255) NULL,
    inNumerador int NULL,
    teFiliais_Numeradores nvarchar(255) NULL,
    teNumExterno nvarchar(255) NULL,
    PRIMARY KEY (teCodigo)
);

CREATE TABLE tbCCOutHistorico (
    byFilial int NULL,
    byOperador_Numero int NULL,
    dhDatEmissao datetime NULL,
    inDocNumero int NULL,
    teDocTipo nvarchar(255) NULL,
    byConPagamento int NULL,
    byFuncionario int NULL,
    byLetSeccao int NULL,
    byRubrica int NULL,
    byTipo int NULL,
    dhDatVencimento datetime NULL,
    dhData_Execucao datetime NULL,
    dhData_Liquidacao datetime NULL,
    dhData_Transferencia datetime NULL,
    inComplementar_Numero int NULL,
    inContrapartida_Numero int NULL,
    inExportacao int NULL,
    inLetNumero int NULL,
    inMoeda int NULL,
    inOrdem int NULL,
    inOutro int NULL,
    inTesouraria_Numero int NULL,
    inViatura int NULL,
    loDesLiquido bit NULL,
    loInapto bit NULL,
    loLetras bit NULL,
    loLiquidacao bit NULL,
    loLiquidado bit NULL,
    loMensagem_Imprime bit NULL,
    loPredatados bit NULL,
    meImprimir nvarchar(max) NULL,
    moBruto decimal(18,4) NULL,
    moCredito decimal(18,4) NULL,
    moDebito decimal(18,4) NULL,
    moDesValor decimal(18,4) NULL,
    moLiquido decimal(18,4) NULL,
    moTotal decimal(18,4) NULL,
    moValPago decimal(18,4) NULL,
    moValor_Letras decimal(18,4) NULL,
    nuCambio float NULL,
    nuDesPercentagem float NULL,
    teComplementar_Tipo nvarchar(255) NULL,
    teContrapartida_Tipo nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    teDocNumExterno nvarchar(255) NULL,
    teDocumento_Fornecedor nvarchar(255) NULL,
    teLetConta nvarchar(255) NULL,
    teLetTipo nvarchar(255) NULL,
    teOperador_Chave nvarchar(255) NULL,
    teOperador_Nome nvarchar(255) NULL,
    teValor_Extenso nvarchar(255) NULL
);

CREATE TABLE tbCentros_Custo (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

-- tbClientes: declared above; the columns this area also names

CREATE TABLE tbClientes_Contactos (
    inCodigo int NOT NULL,
    inCliente int NULL,
    teNome nvarchar(255) NULL,
    teTelefone nvarchar(255) NULL,
    teEmail nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbClientes_Grupos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbCodigo_Nomenclatura (
    inArtigo int NOT NULL,
    teCodigo nvarchar(50) NOT NULL,
    teDescricao nvarchar(255) NULL,
    loAlterado bit NULL,
    PRIMARY KEY (inArtigo, teCodigo)
);

CREATE TABLE tbCodigos_Barras (
    inArtigo int NOT NULL,
    teCodigo_Barras nvarchar(50) NOT NULL,
    PRIMARY KEY (inArtigo, teCodigo_Barras)
);

-- tbCodigos_Postais: as declared under zensazo-5, with teImportacao (tbCodigos_Postais_Dal.NovoCodigo_Postal writes it)


-- tbCompras_Encomendas_Linhas: as declared under zensazo-2, which has the columns this area names

-- tbCompras_Guias_Linhas: as declared under zensazo-2, which has the columns this area names

-- tbCompras_Linhas: as declared under zensazo-2, which has the columns this area names

-- tbContactos: declared above; the columns this area also names


-- tbFornecedores: as declared above


-- tbIva: as declared under zensazo-2, which has the columns this area names

-- tbLocalidades: as declared under zensazo-5



-- tbVendas_Cabecalhos: declared above; the columns this area also names


-- ==== zensazo-2 ====





CREATE TABLE tbConDocumentos (
    teCodigo nvarchar(255) NOT NULL,
    byNumero int NOT NULL,
    inNumerador int NULL,
    PRIMARY KEY (teCodigo, byNumero)
);

CREATE TABLE tbConMovimentos (
    teMovTipo nvarchar(255) NOT NULL,
    inMovNumero int NOT NULL,
    teMovNumExterno nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    teConta nvarchar(255) NULL,
    teConDescricao nvarchar(255) NULL,
    bySeccao int NULL,
    teSecDescricao nvarchar(255) NULL,
    byRubrica int NULL,
    teRubDescricao nvarchar(255) NULL,
    byGrupo int NULL,
    teGruDescricao nvarchar(255) NULL,
    teEntTipo nvarchar(255) NULL,
    inEntNumero int NULL,
    teEntNome nvarchar(255) NULL,
    teComplementares nvarchar(255) NULL,
    moDebito decimal(18,4) NULL,
    moCredito decimal(18,4) NULL,
    moSaldo decimal(18,4) NULL,
    moNumerario decimal(18,4) NULL,
    loEfectivo bit NULL,
    dhDatEfectivacao datetime NULL,
    inAleDias int NULL,
    loReconciliado bit NULL,
    inDocReconciliacao int NULL,
    loDebitar bit NULL,
    loCaixa bit NULL,
    loBancos bit NULL,
    loTransferencia bit NULL,
    loTransferido bit NULL,
    loPagamento bit NULL,
    loDocumentado bit NULL,
    loDevolvido bit NULL,
    dhData datetime NULL,
    dhHora datetime NULL,
    dhDatDocumento datetime NULL,
    dhDatMovimento datetime NULL,
    dhDatValor datetime NULL,
    teCabTipo nvarchar(255) NULL,
    inCabNumero int NULL,
    teDocTipo nvarchar(255) NULL,
    inDocNumero int NULL,
    teDevTipo nvarchar(255) NULL,
    inDevNumero int NULL,
    byOperador int NULL,
    byPerfil int NULL,
    loLetra bit NULL,
    teLetTipo nvarchar(255) NULL,
    inLetNumero int NULL,
    inViatura int NULL,
    byFuncionario int NULL,
    inCatDias int NULL,
    teCCTipo nvarchar(255) NULL,
    inCCNumero int NULL,
    byFilial int NULL,
    inDocDocumentacao int NULL,
    dhData_Execucao datetime NULL,
    teTransferencia_Tipo nvarchar(255) NULL,
    inTransferencia_Numero int NULL,
    inExportacao int NULL,
    loInapto bit NULL,
    inMoeda int NULL,
    nuCambio decimal(18,4) NULL,
    nuCambio_Actual decimal(18,4) NULL,
    PRIMARY KEY (teMovTipo, inMovNumero)
);

CREATE TABLE tbConRubricas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    byFamilia int NULL,
    teFamDescricao nvarchar(255) NULL,
    loCredito bit NULL,
    loDebito bit NULL,
    teEntidade_Tipo nvarchar(255) NULL,
    inEntidade_Numero int NULL,
    byEntidade_Pendente int NULL,
    byFuncionario_Pendente int NULL,
    byLiquidacao int NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teConta nvarchar(255) NULL,
    loResumo_Nao_Aparece bit NULL,
    inGrupo int NULL,
    loInterna bit NULL,
    tePrefixo nvarchar(255) NULL,
    teSufixo nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbCondicoes_Pagamento (
    byCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    inDias int NULL,
    PRIMARY KEY (byCodigo)
);

CREATE TABLE tbContactos_Visitas (
    inCodigo int NOT NULL,
    inContacto int NULL,
    dhData datetime NULL,
    teObservacoes nvarchar(max) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbDescontos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbDescontos_Quantidade (
    inCodigo int NOT NULL,
    inDesconto int NULL,
    nuQuantidade decimal(18,4) NULL,
    nuDesconto decimal(18,4) NULL,
    PRIMARY KEY (inCodigo)
);


CREATE TABLE tbDocumentos_Serie (
    inNumerador int NULL,
    teDocumento nvarchar(255) NULL,
    teEntidade_Tipo nvarchar(255) NULL,
    byFilial int NULL,
    teSerie nvarchar(255) NULL,
    teSerie_Estado nvarchar(255) NULL
);

CREATE TABLE tbDossier (
    inCodigo int NOT NULL,
    teMatricula nvarchar(255) NULL,
    dhData datetime NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbDossier_Conteudo (
    inCodigo int NOT NULL,
    inDossier int NULL,
    teTipo nvarchar(255) NULL,
    teChave nvarchar(255) NULL,
    teDesignacao nvarchar(255) NULL,
    teGrupo nvarchar(255) NULL,
    teOrigem nvarchar(255) NULL,
    inParte int NULL,
    inProgenitor int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbEntidades_Garantias (
    inCodigo int NOT NULL,
    teDesignacao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);


CREATE TABLE tbEtiquetas_Tipo (
    inCodigo int NOT NULL,
    teDesignacao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbExpedicao_Tabela (
    byMeio_Expedicao int NULL,
    nuPeso decimal(18,4) NULL,
    moPreco decimal(18,4) NULL
);

CREATE TABLE tbExpedicoes (
    byCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (byCodigo)
);


CREATE TABLE tbFeriados (
    inCodigo int NOT NULL,
    dhData_Feriado datetime NULL,
    teDescricao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbFiliais_Objetivos (
    inCodigo int NOT NULL,
    byFilial int NULL,
    loTempo bit NULL,
    moValor decimal(18,4) NULL,
    inAno int NULL,
    inMes int NULL,
    inArtigo_Grupo int NULL,
    inFamilia int NULL,
    inSubfamilia int NULL,
    inMarca int NULL,
    nuQuantidade decimal(18,4) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbFinanceiros_Linhas (
    inCodigo int NOT NULL,
    inLinha int NULL,
    teCabecalho_Tipo nvarchar(255) NULL,
    inCabecalho_Numero int NULL,
    dhCabecalho_Data datetime NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    dhDocumento_Emissao datetime NULL,
    dhDocumento_Vencimento datetime NULL,
    byDocumento_Condicao_Pagamento int NULL,
    teEntidade_Tipo nvarchar(255) NULL,
    inEntidade_Numero int NULL,
    teEntidade_Nome nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    inRubrica int NULL,
    inFuncionario_Numero int NULL,
    teTelefone nvarchar(255) NULL,
    teViatura nvarchar(255) NULL,
    moPagar decimal(18,4) NULL,
    moReceber decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    moReceber_Iva_Valor decimal(18,4) NULL,
    moReceber_Liquido decimal(18,4) NULL,
    moPagar_Iva_Valor decimal(18,4) NULL,
    moPagar_Liquido decimal(18,4) NULL,
    byOperador int NULL,
    loContrapartida bit NULL,
    loImpressao bit NULL,
    byFilial int NULL,
    inExportacao int NULL,
    inCentro_Custo int NULL,
    PRIMARY KEY (inCodigo)
);



CREATE TABLE tbFuncionarios_Ausencias (
    inCodigo int NOT NULL,
    inFuncionario int NULL,
    inMotivo int NULL,
    inOperador int NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    dhData_Insercao datetime NULL,
    teObservacao nvarchar(max) NULL,
    loAprovado bit NULL,
    dhData_Inicio_Proposta datetime NULL,
    dhData_Fim_Proposta datetime NULL,
    teObservacoesGestor nvarchar(max) NULL,
    loRejeitado bit NULL,
    dhData_Rejeitado datetime NULL,
    inUtilizador int NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbFuncionarios_Ausencias_Motivos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    teCor nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbFuncionarios_Dias_Ferias (
    inFuncionario int NOT NULL,
    inAno int NOT NULL,
    inDias int NULL,
    PRIMARY KEY (inFuncionario, inAno)
);

CREATE TABLE tbFuncionarios_Ferias (
    inCodigo int NOT NULL,
    inFuncionario int NULL,
    inPeriodo int NULL,
    loAlterado bit NULL,
    dhInicio datetime NULL,
    dhFim datetime NULL,
    inAno int NULL,
    byOperador int NULL,
    teObservacoes nvarchar(max) NULL,
    loAprovado bit NULL,
    dhData_Inicio_Proposta datetime NULL,
    dhData_Fim_Proposta datetime NULL,
    teObservacoesGestor nvarchar(max) NULL,
    loRejeitado bit NULL,
    dhData_Rejeitado datetime NULL,
    inUtilizador int NULL,
    dhData_Criacao datetime NULL,
    PRIMARY KEY (inCodigo)
);



-- ==== zensazo-3 ====


CREATE TABLE tbFuncionarios_Grupo_Servico (
    inGrupo int NOT NULL,
    inServico int NOT NULL,
    PRIMARY KEY (inGrupo, inServico)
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



-- ==== zensazo-4 ====

CREATE TABLE tbVendas_Cabecalhos_Temp (
    inDocumento_Numero int NOT NULL,
    teDocumento_Tipo nvarchar(10) NOT NULL,
    byTipo tinyint NULL,
    dhData_Emissao datetime NULL,
    dhData_Vencimento datetime NULL,
    inEntidade int NULL,
    teNome nvarchar(255) NULL,
    teMorada nvarchar(255) NULL,
    teLocalidade nvarchar(255) NULL,
    teCodigo_Postal nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    inCliente int NULL,
    byVendedor tinyint NULL,
    byCondicao_Pagamento tinyint NULL,
    byOperador tinyint NULL,
    byMoeda tinyint NULL,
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
    byExpedicao tinyint NULL,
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
    byRubrica tinyint NULL,
    loLiquidado bit NULL,
    dhData_Liquidacao datetime NULL,
    inTesouraria_Numero int NULL,
    teAlteracoes nvarchar(255) NULL,
    byFilial tinyint NULL,
    meTrabalhos_Efectuar nvarchar(max) NULL,
    teProcesso nvarchar(255) NULL,
    teQuilometros nvarchar(255) NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    teContacto nvarchar(255) NULL,
    teFecho_Tipo nvarchar(10) NULL,
    inFecho_Numero int NULL,
    byArmazem tinyint NULL,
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
    teAssinatura nvarchar(255) NULL,
    inVersao int NULL,
    teEntidade_Facturacao nvarchar(255) NULL,
    nuCambio decimal(18,4) NULL,
    loMostrar_Mensagem_Outras_Isencoes bit NULL,
    teAssinatura_Dados nvarchar(255) NULL,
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
    inMesa int NULL,
    loAlterado bit NULL,
    PRIMARY KEY (inDocumento_Numero)
);

CREATE TABLE tbVendas_Linhas_Temp (
    inDocumento_Numero int NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    inArtigo int NULL,
    teDescricao nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teUnidade nvarchar(255) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    byArmazem tinyint NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    loStock bit NULL,
    byOperador tinyint NULL,
    dhData_Hora datetime NULL,
    teProcesso nvarchar(255) NULL,
    byFilial tinyint NULL,
    teReferencia_Fornecedor nvarchar(255) NULL,
    dhData_Execucao datetime NULL,
    loGuia_Entrada bit NULL,
    loGuia_Saida bit NULL,
    loDocumento_Entrada bit NULL,
    loDocumento_Saida bit NULL,
    loEncomenda_Entrada bit NULL,
    loEncomenda_Saida bit NULL,
    loServico_Interno bit NULL,
    loServico_Externo bit NULL,
    loSeparados bit NULL,
    loNumero_Serie bit NULL,
    loMovimentou_Stock bit NULL,
    loIntegrado bit NULL,
    loComprado bit NULL,
    loGenerico bit NULL,
    nuLargura decimal(18,4) NULL,
    nuAltura decimal(18,4) NULL,
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    moPreco_Medio decimal(18,4) NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Segundo_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Terceiro_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quarto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Quinto_Percentagem decimal(18,4) NULL,
    nuDesconto_Linha_Percentagem decimal(18,4) NULL,
    moDesconto_Linha_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Linha_Total_Valor decimal(18,4) NULL,
    nuDesconto_Comercial_Percentagem decimal(18,4) NULL,
    moDesconto_Comercial_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Comercial_Total_Valor decimal(18,4) NULL,
    moDesconto_Unitario_Valor decimal(18,4) NULL,
    moDesconto_Total_Valor decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    inMotivo_Isencao int NULL,
    loAlterado bit NULL,
    inCodigo int NOT NULL,
    inNumero_Linha int NULL,
    PRIMARY KEY (inCodigo)
);





CREATE TABLE tbViatura_Propostas_Conteudo (
    inRegisto int NOT NULL,
    inDocumento_Numero_Proposta int NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    teCaminho nvarchar(255) NULL,
    dhData_Criacao datetime NULL,
    byOperador tinyint NULL,
    PRIMARY KEY (inRegisto)
);

CREATE TABLE tbViatura_Propostas_Estados (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    teCor nvarchar(255) NULL,
    loInterno bit NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViatura_Propostas_Estados_Historico (
    inCodigo int NOT NULL,
    inDocumento_Numero int NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    inEstado int NULL,
    dhData datetime NULL,
    byOperador tinyint NULL,
    teObservacoes nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViaturas_Alertas (
    inCodigo int NOT NULL,
    teMatricula nvarchar(255) NULL,
    dhData datetime NULL,
    teResumo nvarchar(255) NULL,
    meConteudo nvarchar(max) NULL,
    inCliente int NULL,
    loActivo bit NULL,
    teNatureza nvarchar(255) NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    inDocumento_Numero int NULL,
    dhData_Fim datetime NULL,
    teOperadores nvarchar(255) NULL,
    dhAlarme datetime NULL,
    byOrigem tinyint NULL,
    PRIMARY KEY (inCodigo)
);




-- ==== zensazo-5 ====


CREATE TABLE tbCodigos_Postais (
    inCodigo int NOT NULL,
    teDescricao nvarchar(100) NULL,
    teImportacao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViaturas_Estados (
    inCodigo int NOT NULL,
    teDesignacao nvarchar(100) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViaturas_Garantias (
    inEntidade int NOT NULL,
    inPeriodo int NOT NULL,
    teMatricula nvarchar(20) NOT NULL,
    PRIMARY KEY (inEntidade, inPeriodo, teMatricula)
);

CREATE TABLE tbViaturas_Imagens (
    inCodigo int NOT NULL,
    inViatura_Marca int NULL,
    inViatura_Modelo int NULL,
    inViatura_Modelo_Serie int NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    dhData_Criacao datetime NULL,
    byOperador tinyint NULL,
    PRIMARY KEY (inCodigo)
);



CREATE TABLE tbViaturas_Modelos_Series (
    inCodigo int NOT NULL,
    inMarca int NULL,
    inModelo int NULL,
    teDescricao nvarchar(100) NULL,
    moValor_Estimado decimal(18,4) NULL,
    teCilindrada nvarchar(20) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViaturas_Pecas (
    inCodigo int NOT NULL,
    teMatricula nvarchar(20) NULL,
    inArtigo int NULL,
    teReferencia nvarchar(50) NULL,
    teDescricao nvarchar(255) NULL,
    teObservacao nvarchar(255) NULL,
    PRIMARY KEY (inCodigo)
);


CREATE TABLE tbViaturas_Propostas_SMS (
    inCodigo int NOT NULL,
    inMotivo int NULL,
    teMensagem nvarchar(500) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViaturas_Propostas_SMS_Motivos (
    inCodigo int NOT NULL,
    teDesignacao nvarchar(100) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbViaturas_Situacao (
    inCodigo int NOT NULL,
    teDesignacao nvarchar(100) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbVidros_Tipos (
    teCodigo nvarchar(20) NOT NULL,
    teDescricao nvarchar(100) NULL,
    PRIMARY KEY (teCodigo)
);

CREATE TABLE tbWeb_Acessos (
    inAplicacao int NOT NULL,
    byOperador tinyint NOT NULL,
    PRIMARY KEY (inAplicacao, byOperador)
);

CREATE TABLE tbWebAgendamento (
    Id int NOT NULL,
    IdEstado int NULL,
    IdCliente int NULL,
    Matricula nvarchar(20) NULL,
    Titulo nvarchar(100) NULL,
    Descricao nvarchar(max) NULL,
    Kms int NULL,
    Data datetime NULL,
    DataCriacao datetime NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    PRIMARY KEY (Id)
);

CREATE TABLE tbWeb_Campanhas (
    inRegisto int NOT NULL,
    teDesignacao nvarchar(100) NULL,
    inMarca int NULL,
    loAtivo bit NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    dhData_Criacao datetime NULL,
    byOperador tinyint NULL,
    PRIMARY KEY (inRegisto)
);

CREATE TABLE tbWeb_Campanhas_Linhas (
    inRegisto int NOT NULL,
    inCampanha int NULL,
    inArtigo int NULL,
    moValor decimal(18,4) NULL,
    moDesconto decimal(18,4) NULL,
    nuQuantidade decimal(18,4) NULL,
    dhData_Criacao datetime NULL,
    byOperador tinyint NULL,
    dhData_Alteracao datetime NULL,
    byOperador_Alteracao tinyint NULL,
    PRIMARY KEY (inRegisto)
);

CREATE TABLE tbWeb_Documento (
    inId int IDENTITY(1,1) NOT NULL,
    teDesignacao nvarchar(100) NULL,
    teObservacao nvarchar(255) NULL,
    inFormatoDocumneto int NULL,
    inTipoDocumento int NULL,
    teCaminho nvarchar(255) NULL,
    inFuncionario int NULL,
    loAtivo bit NULL,
    teUtilizadorCriacao nvarchar(50) NULL,
    dhDataCriacao datetime NULL,
    teUtilizadorAlteracao nvarchar(50) NULL,
    dhDataAlteracao datetime NULL,
    PRIMARY KEY (inId)
);

CREATE TABLE tbWeb_DocumentosFiliais (
    inFilial int NOT NULL,
    inArmazem int NOT NULL,
    teDocumento_Tipo nvarchar(10) NOT NULL,
    PRIMARY KEY (inFilial, inArmazem, teDocumento_Tipo)
);

CREATE TABLE tbWeb_FormatoDocumento (
    inId int IDENTITY(1,1) NOT NULL,
    teDesignacao nvarchar(100) NULL,
    teFormato nvarchar(20) NULL,
    teObservacao nvarchar(255) NULL,
    teUtilizadorCriacao nvarchar(50) NULL,
    dhDataCriacao datetime NULL,
    teUtilizadorAlteracao nvarchar(50) NULL,
    dhDataAlteracao datetime NULL,
    PRIMARY KEY (inId)
);

CREATE TABLE tbWeb_Mensagens (
    inCodigo int NOT NULL,
    byOperador_Envio tinyint NULL,
    byOperador_Destino tinyint NULL,
    teAssunto nvarchar(100) NULL,
    teMensagem nvarchar(max) NULL,
    loLida bit NULL,
    dhData datetime NULL,
    dhDataAlarme datetime NULL,
    PRIMARY KEY (inCodigo)
);


CREATE TABLE tbWeb_Promocoes_Conteudo (
    inCodigo int NOT NULL,
    inPromocao int NOT NULL,
    teCaminho nvarchar(255) NULL,
    PRIMARY KEY (inCodigo, inPromocao)
);

CREATE TABLE tbWeb_Promocoes (
    inCodigo int NOT NULL,
    tePromocao_Assunto nvarchar(100) NULL,
    tePromocao nvarchar(max) NULL,
    dhDataInicio datetime NULL,
    dhDataFim datetime NULL,
    byOperador tinyint NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbWeb_TipoDocumento (
    inId int IDENTITY(1,1) NOT NULL,
    teDesignacao nvarchar(100) NULL,
    teObservacao nvarchar(255) NULL,
    teUtilizadorCriacao nvarchar(50) NULL,
    dhDataCriacao datetime NULL,
    teUtilizadorAlteracao nvarchar(50) NULL,
    dhDataAlteracao datetime NULL,
    PRIMARY KEY (inId)
);

CREATE TABLE tbWeb_Utilizadores (
    Utilizador nvarchar(100) NOT NULL,
    SenhaAcesso nvarchar(255) NULL,
    ChaveDesbloqueio nvarchar(100) NULL,
    Chave nvarchar(100) NULL,
    UltimoAcesso datetime NULL,
    IdCliente int NULL,
    NifRegisto nvarchar(20) NULL,
    Email nvarchar(100) NULL,
    Nome nvarchar(150) NULL,
    Telemovel nvarchar(20) NULL,
    Genero nvarchar(10) NULL,
    AgregadoNumeroAdultos int NULL,
    AgregadoNumeroCriancas int NULL,
    ContaConfirmada bit NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    Morada nvarchar(255) NULL,
    CodigoPostal nvarchar(20) NULL,
    Localidade nvarchar(100) NULL,
    Validado bit NULL,
    PRIMARY KEY (Utilizador)
);

CREATE TABLE tbWebS_ArtigosHistorico (
    inCodigo int NOT NULL,
    inArtigo int NULL,
    teResultado nvarchar(max) NULL,
    dhData datetime NULL,
    teUtilizador nvarchar(50) NULL,
    PRIMARY KEY (inCodigo)
);




CREATE TABLE tbWebS_FamiliasStd (
    inCodigo int NOT NULL,
    teCodigo nvarchar(20) NULL,
    teDescricao nvarchar(255) NULL,
    teUtilizador nvarchar(50) NULL,
    dhData datetime NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbWebS_SubFamiliasStd (
    inCodigo int NOT NULL,
    inFamiliaStd int NULL,
    teCodigo nvarchar(20) NULL,
    teDescricao nvarchar(255) NULL,
    teUtilizador nvarchar(50) NULL,
    dhData datetime NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbWebS_StdAssociacaoSubFamilias (
    inSubFamiliaStd int NOT NULL,
    inFamilia int NOT NULL,
    inSubFamilia int NOT NULL,
    dhData datetime NULL,
    teUtilizador nvarchar(50) NULL,
    PRIMARY KEY (inSubFamiliaStd, inFamilia, inSubFamilia)
);

CREATE TABLE tbWebS_Publicacoes (
    inCodigo int NOT NULL,
    inProtocolo int NULL,
    teDescricao nvarchar(100) NULL,
    moPercentagem decimal(18,4) NULL,
    dhData datetime NULL,
    teUtilizador nvarchar(50) NULL,
    PRIMARY KEY (inCodigo)
);


CREATE TABLE tbWebS_PublicacoesChaves (
    inPublicacao int NOT NULL,
    teChave nvarchar(50) NOT NULL,
    teValor nvarchar(max) NULL,
    dhData datetime NULL,
    teUtilizador nvarchar(50) NULL,
    PRIMARY KEY (inPublicacao, teChave)
);

CREATE TABLE tbWebS_Std (
    teArtigo nvarchar(50) NULL
);

CREATE TABLE tbWebViaturas_Combustivel (
    inCodigo int NOT NULL,
    teMatricula nvarchar(20) NULL,
    byOperador tinyint NULL,
    teLocal nvarchar(100) NULL,
    moLitros decimal(18,4) NULL,
    moPreco_Litro decimal(18,4) NULL,
    dhData datetime NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbWebViaturas_Marcas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(100) NULL,
    teCodigo_TORNEVAN nvarchar(20) NULL,
    teCatalogo nvarchar(50) NULL,
    loAlterado bit NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbWebViaturas_Modelos (
    inCodigo int NOT NULL,
    teDescricao nvarchar(100) NULL,
    inMarca int NULL,
    teCodigo_TORNEVAN nvarchar(20) NULL,
    teCatalogo nvarchar(50) NULL,
    teCilindrada nvarchar(20) NULL,
    moValor_Estimado decimal(18,4) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbWebViaturas_Modelos_Series (
    inCodigo int NOT NULL,
    inMarca int NULL,
    inModelo int NULL,
    teDescricao nvarchar(100) NULL,
    moValor_Estimado decimal(18,4) NULL,
    teCilindrada nvarchar(20) NULL,
    PRIMARY KEY (inCodigo)
);

CREATE TABLE tbZonas (
    byCodigo tinyint NOT NULL,
    teDescricao nvarchar(100) NULL,
    PRIMARY KEY (byCodigo)
);

-- inCodigo das linhas dos documentos: AdicionaLinha e AdicionaLinha_Diversos escrevem-no (o maior + 1, como o código o
-- conta); AdicionaLinhaNumeradoresAtualizados deixa-o de fora e devolve esse mesmo maior + 1, que o valor por omissão dá.
GO
CREATE FUNCTION dbo.ProximoCodigo_tbVendas_Linhas () RETURNS int AS BEGIN RETURN (SELECT ISNULL(MAX(inCodigo), 1) + 1 FROM dbo.tbVendas_Linhas) END
GO
ALTER TABLE tbVendas_Linhas ADD CONSTRAINT DF_tbVendas_Linhas_inCodigo DEFAULT (dbo.ProximoCodigo_tbVendas_Linhas()) FOR inCodigo;
GO
CREATE FUNCTION dbo.ProximoCodigo_tbVendas_Guias_Linhas () RETURNS int AS BEGIN RETURN (SELECT ISNULL(MAX(inCodigo), 1) + 1 FROM dbo.tbVendas_Guias_Linhas) END
GO
ALTER TABLE tbVendas_Guias_Linhas ADD CONSTRAINT DF_tbVendas_Guias_Linhas_inCodigo DEFAULT (dbo.ProximoCodigo_tbVendas_Guias_Linhas()) FOR inCodigo;
GO
CREATE FUNCTION dbo.ProximoCodigo_tbVendas_Encomendas_Linhas () RETURNS int AS BEGIN RETURN (SELECT ISNULL(MAX(inCodigo), 1) + 1 FROM dbo.tbVendas_Encomendas_Linhas) END
GO
ALTER TABLE tbVendas_Encomendas_Linhas ADD CONSTRAINT DF_tbVendas_Encomendas_Linhas_inCodigo DEFAULT (dbo.ProximoCodigo_tbVendas_Encomendas_Linhas()) FOR inCodigo;
GO
CREATE FUNCTION dbo.ProximoCodigo_tbCompras_Linhas () RETURNS int AS BEGIN RETURN (SELECT ISNULL(MAX(inCodigo), 1) + 1 FROM dbo.tbCompras_Linhas) END
GO
ALTER TABLE tbCompras_Linhas ADD CONSTRAINT DF_tbCompras_Linhas_inCodigo DEFAULT (dbo.ProximoCodigo_tbCompras_Linhas()) FOR inCodigo;
GO
CREATE FUNCTION dbo.ProximoCodigo_tbCompras_Guias_Linhas () RETURNS int AS BEGIN RETURN (SELECT ISNULL(MAX(inCodigo), 1) + 1 FROM dbo.tbCompras_Guias_Linhas) END
GO
ALTER TABLE tbCompras_Guias_Linhas ADD CONSTRAINT DF_tbCompras_Guias_Linhas_inCodigo DEFAULT (dbo.ProximoCodigo_tbCompras_Guias_Linhas()) FOR inCodigo;
GO
CREATE FUNCTION dbo.ProximoCodigo_tbCompras_Encomendas_Linhas () RETURNS int AS BEGIN RETURN (SELECT ISNULL(MAX(inCodigo), 1) + 1 FROM dbo.tbCompras_Encomendas_Linhas) END
GO
ALTER TABLE tbCompras_Encomendas_Linhas ADD CONSTRAINT DF_tbCompras_Encomendas_Linhas_inCodigo DEFAULT (dbo.ProximoCodigo_tbCompras_Encomendas_Linhas()) FOR inCodigo;
