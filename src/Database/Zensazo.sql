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
    loInactivo bit NULL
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
    moPreco_Custo_Medio decimal(18,4) NULL
);

CREATE TABLE tbVendas_Cabecalhos (
    teDocumento_Tipo nvarchar(10) NOT NULL,
    inDocumento_Numero int NOT NULL,
    inEntidade int NULL,
    dhData_Emissao datetime NULL,
    dhData_Vencimento datetime NULL,
    inEstado int NULL,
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


-- ==== varios ====


-- ==== zensazo-1 ====


-- ==== zensazo-2 ====


-- ==== zensazo-3 ====


-- ==== zensazo-4 ====


-- ==== zensazo-5 ====

