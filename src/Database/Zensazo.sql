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

-- Portal das Oficinas V2 (Dal.PortalOficinasV2); the INSERTs without a column list need this column order
CREATE TABLE tbWebAgendamento (
    Id int NOT NULL PRIMARY KEY,
    IdEstado int NULL,
    IdCliente int NULL,
    Matricula nvarchar(20) NULL,
    Titulo nvarchar(255) NULL,
    Descricao nvarchar(max) NULL,
    Kms int NULL,
    Data datetime NULL,
    DataCriacao datetime NULL,
    UtilizadorCriacao nvarchar(50) NULL
);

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
    byNumero tinyint NOT NULL PRIMARY KEY,
    teNome nvarchar(100) NULL
);

CREATE TABLE tbWeb_Mensagens_Oficina (
    inCodigo int NOT NULL PRIMARY KEY,
    inCliente int NULL,
    inDocumento_Numero int NULL,
    teDocumento_Tipo nvarchar(10) NULL,
    dhData datetime NULL,
    byOperador tinyint NULL,
    teMensagem_Assunto nvarchar(255) NULL,
    teMensagem nvarchar(max) NULL,
    inTipo int NULL,
    loLida bit NULL,
    loAceite bit NULL,
    loBroadcast bit NULL,
    teSocketKey nvarchar(255) NULL,
    teProcesso nvarchar(50) NULL,
    inDossier int NULL
);

CREATE TABLE tbWeb_Promocoes (
    inCodigo int NOT NULL PRIMARY KEY,
    tePromocao_Assunto nvarchar(255) NULL,
    tePromocao nvarchar(max) NULL,
    dhDataInicio datetime NULL,
    dhDataFim datetime NULL,
    loAtiva bit NULL
);

CREATE TABLE tbWeb_Promocoes_Conteudo (
    inCodigo int NOT NULL,
    inPromocao int NOT NULL,
    teCaminho nvarchar(255) NULL,
    PRIMARY KEY (inPromocao, inCodigo)
);

CREATE TABLE tbWeb_Utilizadores (
    Utilizador nvarchar(100) NOT NULL PRIMARY KEY,
    SenhaAcesso nvarchar(255) NULL,
    ChaveDesbloqueio nvarchar(255) NULL,
    Chave nvarchar(255) NULL,
    UltimoAcesso datetime NULL,
    IdCliente int NULL,
    NifRegisto nvarchar(20) NULL,
    Email nvarchar(255) NULL,
    Nome nvarchar(255) NULL,
    Telemovel nvarchar(50) NULL,
    Genero nvarchar(20) NULL,
    AgregadoNumeroAdultos int NULL,
    AgregadoNumeroCriancas int NULL,
    ContaConfirmada bit NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    Morada nvarchar(255) NULL,
    Localidade nvarchar(100) NULL,
    CodigoPostal nvarchar(20) NULL,
    Validado bit NULL
);

CREATE TABLE tbPontos (
    inCodigo int NOT NULL PRIMARY KEY,
    inCliente int NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    inPontos_Inicial int NULL
);

CREATE TABLE tbVendas_Guias_Linhas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teGuia_Tipo nvarchar(10) NULL,
    inGuia_Numero int NULL,
    byFilial tinyint NULL,
    teReferencia nvarchar(50) NULL,
    teDescricao nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    teUnidade nvarchar(10) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    moPreco_Custo_Total decimal(18,4) NULL,
    inEstado int NULL,
    loAprovado bit NULL
);

CREATE TABLE tbVendas_Encomendas_Linhas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    teEncomenda_Tipo nvarchar(10) NULL,
    inEncomenda_Numero int NULL,
    byFilial tinyint NULL,
    teReferencia nvarchar(50) NULL,
    teDescricao nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    teUnidade nvarchar(10) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuDesconto_Percentagem decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    moPreco_Custo_Total decimal(18,4) NULL,
    inEstado int NULL,
    loAprovado bit NULL
);

CREATE TABLE tbDossier (
    inCodigo int NOT NULL PRIMARY KEY,
    teDocumento_Tipo nvarchar(10) NULL,
    inDocumento_Numero int NULL
);

CREATE TABLE tbDossier_Conteudo (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    inDossier int NULL,
    teChave nvarchar(255) NULL,
    teDesignacao nvarchar(255) NULL
);

CREATE TABLE tbViaturas_Estados (
    inCodigo int NOT NULL PRIMARY KEY,
    teDesignacao nvarchar(100) NULL
);

CREATE TABLE tbViaturas_Marcas (
    inCodigo int NOT NULL PRIMARY KEY,
    teDescricao nvarchar(100) NULL,
    teCaminho_Imagem nvarchar(255) NULL
);

CREATE TABLE tbViaturas_Modelos (
    inCodigo int NOT NULL,
    inMarca int NOT NULL,
    teDescricao nvarchar(100) NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    PRIMARY KEY (inMarca, inCodigo)
);

CREATE TABLE tbViaturas (
    teMatricula nvarchar(20) NOT NULL PRIMARY KEY,
    inProprietario int NULL,
    inEstado int NULL,
    inMarca int NULL,
    inModelo int NULL,
    teChassi nvarchar(50) NULL,
    teMarca nvarchar(100) NULL,
    teModelo nvarchar(100) NULL,
    dhData_Matricula datetime NULL,
    dhData_Livrete datetime NULL,
    tePeriodicidade nvarchar(20) NULL,
    teCombustivel nvarchar(50) NULL,
    teCilindrada nvarchar(20) NULL,
    teComplementar_2 nvarchar(50) NULL,
    teQuilometros nvarchar(20) NULL,
    teNumero_Motor nvarchar(50) NULL,
    teTipo nvarchar(50) NULL,
    teCor nvarchar(50) NULL,
    inPortas_Numero int NULL,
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
    tePneu_Traseiro_Indice_Velocidade nvarchar(10) NULL
);

-- Portal de Gestão (Dal.PortalGestao): análises por filial, vendedor, família
CREATE TABLE tbEmpresas (
    byCodigo tinyint NOT NULL PRIMARY KEY,
    teNome nvarchar(100) NULL,
    moObjetivo_Mensal decimal(18,4) NULL
);

CREATE TABLE tbVendedores (
    byCodigo tinyint NOT NULL PRIMARY KEY,
    teNome nvarchar(100) NULL
);

CREATE TABLE tbArtigos_Grupos (
    inCodigo int NOT NULL PRIMARY KEY,
    teDescricao nvarchar(100) NULL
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

-- Colunas do portal nas tabelas que a área online já cria (acima). tbUtilizadores e tbGruposUtilizadoresPaginas do
-- Portal das Oficinas são outras tabelas, da base de dados do portal: estão em Database/PortalDasOficinas.sql.
ALTER TABLE tbGruposUtilizadores ADD EntidadeCliente bit NULL, Defeito bit NULL;
ALTER TABLE tbClientes ADD nuPontos decimal(18,4) NULL, loInactivo bit NULL;
ALTER TABLE tbCCCliDocumentos ADD loLiquidacao bit NULL, inResumo_Sinal int NULL;
ALTER TABLE tbCCCliHistorico ADD inCliente int NULL, teDescricao nvarchar(255) NULL, dhData_Execucao datetime NULL, moTotal decimal(18,4) NULL,
    nuPontos_Usados decimal(18,4) NULL;
ALTER TABLE tbVendas_Cabecalhos ADD byTipo tinyint NULL, dhData_Inicio datetime NULL, dhData_Fim datetime NULL, inCliente int NULL,
    byFilial tinyint NULL, byVendedor tinyint NULL, byOperador tinyint NULL, inCanal_Venda int NULL, teFecho_Tipo nvarchar(10) NULL,
    teProcesso nvarchar(50) NULL, teQuilometros nvarchar(20) NULL, meObservacoes nvarchar(max) NULL, moTotal_Mercadoria decimal(18,4) NULL,
    moTotal_Desconto decimal(18,4) NULL, moTotal_Descontado decimal(18,4) NULL, moTotal_Iva decimal(18,4) NULL, moTotal_Liquido decimal(18,4) NULL,
    nuPontos_Usados decimal(18,4) NULL;
ALTER TABLE tbVendas_Linhas ADD inCodigo int IDENTITY(1,1) NOT NULL, byFilial tinyint NULL, teReferencia nvarchar(50) NULL,
    teDescricao nvarchar(255) NULL, teUnidade nvarchar(10) NULL, moPreco_Unitario_Bruto decimal(18,4) NULL, nuDesconto_Percentagem decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL, moPreco_Total_Bruto decimal(18,4) NULL, moPreco_Total_Liquido decimal(18,4) NULL,
    moIva_Total_Valor decimal(18,4) NULL, moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL, moPreco_Custo_Total decimal(18,4) NULL,
    inEstado int NULL, loAprovado bit NULL;

-- ==== devolucoes ====


-- ==== varios ====


-- ==== zensazo-1 ====


-- ==== zensazo-2 ====


-- ==== zensazo-3 ====


-- ==== zensazo-4 ====


-- ==== zensazo-5 ====

