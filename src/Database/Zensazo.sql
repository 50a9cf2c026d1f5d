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
    DataAlteracao datetime NULL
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
    DataAlteracao datetime NULL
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
    teObservacoes nvarchar(max) NULL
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
    inCodigo int NULL,
    teMail nvarchar(255) NULL,
    inGrupo int NULL,
    byFilial tinyint NULL
);

CREATE TABLE tbClientes (
    inCodigo int NOT NULL PRIMARY KEY,
    teNome nvarchar(255) NULL
);

CREATE TABLE tbFornecedores (
    inCodigo int NOT NULL PRIMARY KEY,
    teNome nvarchar(255) NULL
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
    teReferencia_Segunda nvarchar(50) NULL
);

CREATE TABLE tbVendas_Cabecalhos (
    teDocumento_Tipo nvarchar(10) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inEntidade int NULL,
    dhData_Emissao datetime NULL,
    dhData_Vencimento datetime NULL,
    inEstado int NULL,
    byTipo tinyint NULL,
    teRequisicao nvarchar(50) NULL,
    byFilial tinyint NULL,
    moTotal_Liquido decimal(18,4) NULL,
    teProcesso nvarchar(50) NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    teFecho_Tipo nvarchar(10) NULL,
    teEncomenda nvarchar(50) NULL,
    teQuilometros nvarchar(20) NULL,
    teResumo nvarchar(255) NULL,
    meTrabalhos_Efectuar nvarchar(max) NULL,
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
    inCodigo int IDENTITY(1,1) NOT NULL,
    teReferencia nvarchar(50) NULL,
    teDescricao nvarchar(255) NULL,
    loStock bit NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha)
);

CREATE TABLE tbCCCliDocumentos (
    teCodigo nvarchar(10) NOT NULL PRIMARY KEY,
    teDescricao nvarchar(100) NULL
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
    PRIMARY KEY (teDocTipo, inDocNumero)
);

CREATE TABLE tbCCCliHistorico (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teDocTipo nvarchar(10) NULL,
    inDocNumero int NULL,
    inEntidade int NULL,
    dhDatVencimento datetime NULL,
    dhData_Liquidacao datetime NULL,
    moCredito decimal(18,4) NULL
);

CREATE TABLE tbCCForPendentes (
    teDocTipo nvarchar(10) NOT NULL,
    inDocNumero int NOT NULL,
    inEntidade int NULL,
    dhDatVencimento datetime NULL,
    moValor decimal(18,4) NULL,
    moPendente decimal(18,4) NULL,
    PRIMARY KEY (teDocTipo, inDocNumero)
);

CREATE TABLE tbCCForHistorico (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teDocTipo nvarchar(10) NULL,
    inDocNumero int NULL,
    inEntidade int NULL,
    dhDatVencimento datetime NULL,
    dhData_Liquidacao datetime NULL,
    moDebito decimal(18,4) NULL
);


-- ==== portal ====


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

CREATE TABLE tbEmpresas (
    byCodigo tinyint NOT NULL PRIMARY KEY,
    teDesignacao_Primeira nvarchar(100) NULL
);

CREATE TABLE tbVendas_Guias_Linhas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teGuia_Tipo nvarchar(10) NULL,
    inGuia_Numero int NULL,
    inNumero_Linha int NULL,
    inArtigo int NULL,
    teReferencia nvarchar(50) NULL,
    teDescricao nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    dhData datetime NULL,
    loStock bit NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL
);

CREATE TABLE tbVendas_Encomendas_Linhas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teEncomenda_Tipo nvarchar(10) NULL,
    inEncomenda_Numero int NULL,
    inNumero_Linha int NULL,
    inArtigo int NULL,
    teReferencia nvarchar(50) NULL,
    teDescricao nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    dhData datetime NULL,
    loStock bit NULL,
    nuDesconto_Linha_Primeiro_Percentagem decimal(18,4) NULL
);

CREATE TABLE tbMarcas (
    inCodigo int NOT NULL PRIMARY KEY,
    teDescricao nvarchar(100) NULL
);

CREATE TABLE tbCompras_Cabecalhos (
    teDocumento_Tipo nvarchar(10) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inFornecedor int NULL,
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE tbFuncionarios_Grupos (
    inCodigo int NOT NULL PRIMARY KEY,
    teDescricao nvarchar(100) NULL
);

CREATE TABLE tbFuncionarios_Funcionario_Grupo (
    inFuncionario int NOT NULL,
    inGrupo int NOT NULL,
    PRIMARY KEY (inFuncionario, inGrupo)
);

CREATE TABLE tbFuncionarios_Tarefas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teDocumento_Tipo nvarchar(10) NULL,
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
    nuTempo decimal(18,4) NULL,
    inIntegracao int NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    loServico_Linha bit NULL,
    inMotivo_Ocupacao int NULL
);

CREATE TABLE tbViaturas (
    teMatricula nvarchar(20) NOT NULL PRIMARY KEY,
    teMarca nvarchar(50) NULL,
    teModelo nvarchar(50) NULL,
    teQuilometros nvarchar(20) NULL,
    loAutorizo_Transmissao_Dados bit NULL
);

CREATE TABLE tbViaturas_Estados (
    inCodigo int NOT NULL PRIMARY KEY,
    teDesignacao nvarchar(100) NULL
);

CREATE TABLE tbOperadores (
    byCodigo tinyint NOT NULL PRIMARY KEY,
    byNumero tinyint NULL,
    teNome nvarchar(50) NULL,
    teChave nvarchar(100) NULL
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

CREATE TABLE tbDossier_Conteudo (
    teOrigem nvarchar(50) NULL,
    teChave nvarchar(255) NULL
);



-- ==== varios ====


-- ==== zensazo-1 ====


-- ==== zensazo-2 ====


-- ==== zensazo-3 ====


-- ==== zensazo-4 ====


-- ==== zensazo-5 ====

