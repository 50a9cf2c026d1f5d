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

ALTER TABLE tbVendas_Cabecalhos ADD
    inCodigo_Alteracao int NULL,
    dhData_Alteracao datetime NULL,
    byOperador_Alteracao int NULL,
    teTipo nvarchar(255) NULL,
    teMotivo_Anulacao nvarchar(255) NULL,
    byTipo int NULL,
    teMorada nvarchar(255) NULL,
    teLocalidade nvarchar(255) NULL,
    teCodigo_Postal nvarchar(255) NULL,
    inCliente int NULL,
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
    teAlteracoes nvarchar(255) NULL,
    meTrabalhos_Efectuar nvarchar(max) NULL,
    teProcesso nvarchar(255) NULL,
    teQuilometros nvarchar(255) NULL,
    dhData_Fim datetime NULL,
    teFecho_Tipo nvarchar(255) NULL,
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
    teResumo nvarchar(255) NULL,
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
    inCanal_Venda int NULL,
    teReboque_Matricula nvarchar(255) NULL,
    teReboque_Quilometros_Inicial nvarchar(255) NULL,
    teReboque_Quilometros_Final nvarchar(255) NULL,
    inMotivo_Isencao int NULL,
    teCodigo_Unico nvarchar(255) NULL,
    inEquipamento int NULL,
    dhData_Prevista_Entrega datetime NULL,
    inRota int NULL;

ALTER TABLE tbVendas_Linhas ADD
    inCodigo_Alteracao int NULL,
    inDocumento_Codigo int NULL,
    meObservacoes nvarchar(max) NULL;

CREATE TABLE tbVendas_Guias_Linhas (
    inCodigo int NULL,
    inCodigo_Alteracao int NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    inNumero_Linha int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inArtigo int NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    byArmazem int NULL,
    teUnidade nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    loStock bit NULL,
    byOperador int NULL,
    byVendedor int NULL,
    dhData_Hora datetime NULL,
    teProcesso nvarchar(255) NULL,
    byFilial int NULL,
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
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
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
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    inDocumento_Codigo int NULL,
    teGuia_Tipo nvarchar(255) NULL,
    inGuia_Codigo int NULL,
    inGuia_Numero int NULL,
    tePosicao nvarchar(255) NULL,
    teEncomenda_Tipo nvarchar(255) NULL,
    inEncomenda_Codigo int NULL,
    inEncomenda_Numero int NULL,
    loRequisitar bit NULL,
    inProduzido int NULL,
    inFuncionario int NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    meObservacoes nvarchar(max) NULL
);

CREATE TABLE tbVendas_Encomendas_Linhas (
    inCodigo int NULL,
    inCodigo_Alteracao int NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    inNumero_Linha int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inArtigo int NULL,
    teArtigo_Codigo nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    byArmazem int NULL,
    teUnidade nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teComplementar_Referencia nvarchar(255) NULL,
    teComplementar_Marca nvarchar(255) NULL,
    loStock bit NULL,
    byOperador int NULL,
    byVendedor int NULL,
    dhData_Hora datetime NULL,
    teProcesso nvarchar(255) NULL,
    byFilial int NULL,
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
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    moIva_Unitario_Valor decimal(18,4) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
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
    moPreco_Unitario_Descontado decimal(18,4) NULL,
    inDocumento_Codigo int NULL,
    teGuia_Tipo nvarchar(255) NULL,
    inGuia_Codigo int NULL,
    inGuia_Numero int NULL,
    tePosicao nvarchar(255) NULL,
    teEncomenda_Tipo nvarchar(255) NULL,
    inEncomenda_Codigo int NULL,
    inEncomenda_Numero int NULL,
    loRequisitar bit NULL,
    inProduzido int NULL,
    inFuncionario int NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    meObservacoes nvarchar(max) NULL
);

CREATE TABLE tbCompras_Cabecalhos (
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inEntidade int NULL,
    teNome nvarchar(255) NULL,
    dhData_Emissao datetime NULL,
    dhData_Execucao datetime NULL,
    moTotal_Descontado decimal(18,4) NULL,
    moTotal_Liquido decimal(18,4) NULL,
    byFilial int NULL
);

CREATE TABLE tbCompras_Linhas (
    inCodigo int NOT NULL PRIMARY KEY,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    inArtigo int NULL,
    teReferencia nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    teVenda_Tipo nvarchar(255) NULL,
    inVenda_Numero int NULL
);

CREATE TABLE tbCompras_Guias_Linhas (
    inCodigo int NOT NULL PRIMARY KEY,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    inArtigo int NULL,
    teReferencia nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    teVenda_Tipo nvarchar(255) NULL,
    inVenda_Numero int NULL
);

CREATE TABLE tbCompras_Encomendas_Linhas (
    inCodigo int NOT NULL PRIMARY KEY,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    inEntidade int NULL,
    dhData datetime NULL,
    inArtigo int NULL,
    teReferencia nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    nuQuantidade decimal(18,4) NULL,
    moPreco_Total_Descontado decimal(18,4) NULL,
    teVenda_Tipo nvarchar(255) NULL,
    inVenda_Numero int NULL
);

ALTER TABLE tbCCCliDocumentos ADD
    inResumo_Sinal int NULL;

CREATE TABLE tbCCForDocumentos (
    teCodigo nvarchar(255) NULL,
    inResumo_Sinal int NULL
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

CREATE TABLE tbOperadores_Perfil (
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL
);

CREATE TABLE tbFuncionarios_Tarefas (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    inFuncionario int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    teDescricao nvarchar(255) NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL,
    loConcluido bit NULL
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

CREATE TABLE tbTempos (
    inCodigo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    inFuncionario int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inDocumento_Numero int NULL,
    dhData_Inicio datetime NULL,
    dhData_Fim datetime NULL
);

CREATE TABLE tbRotas (
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL,
    teFilial nvarchar(255) NULL
);

CREATE TABLE tbViaturas (
    inCodigo int NULL,
    teMatricula nvarchar(255) NULL,
    byFilial int NULL,
    loInterna bit NULL,
    inEstado int NULL,
    inArtigo int NULL,
    inMarca int NULL,
    teMarca nvarchar(255) NULL,
    inModelo int NULL,
    teModelo nvarchar(255) NULL,
    teChassi nvarchar(255) NULL,
    teCilindrada nvarchar(255) NULL,
    teTipo nvarchar(255) NULL,
    teCombustivel nvarchar(255) NULL,
    teCor nvarchar(255) NULL,
    teQuilometros nvarchar(255) NULL,
    teNome nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    dhData_Matricula datetime NULL,
    dhData_Livrete datetime NULL,
    teNumero_Motor nvarchar(255) NULL,
    teComplementar_1 nvarchar(255) NULL,
    teComplementar_2 nvarchar(255) NULL,
    teComplementar_3 nvarchar(255) NULL,
    teComplementar_4 nvarchar(255) NULL,
    teComplementar_5 nvarchar(255) NULL,
    teComplementar_6 nvarchar(255) NULL,
    teComplementar_7 nvarchar(255) NULL,
    teComplementar_8 nvarchar(255) NULL,
    teComplementar_9 nvarchar(255) NULL,
    teComplementar_10 nvarchar(255) NULL,
    teComplementar_11 nvarchar(255) NULL,
    teComplementar_12 nvarchar(255) NULL,
    teComplementar_13 nvarchar(255) NULL,
    teComplementar_14 nvarchar(255) NULL,
    teComplementar_15 nvarchar(255) NULL,
    teComplementar_16 nvarchar(255) NULL,
    teComplementar_17 nvarchar(255) NULL,
    loInactivo bit NULL,
    dhData_Criacao datetime NULL
);

CREATE TABLE tbViaturas_Cilindradas (
    inArtigo int NULL,
    inArtigo_IUC int NULL,
    teDescricao nvarchar(255) NULL
);

CREATE TABLE tbViatura_Propostas (
    inDocumento_Numero int NULL,
    teDocumento_Tipo nvarchar(255) NULL,
    inEstado int NULL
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

ALTER TABLE tbArtigos ADD
    teReferencia_Segunda nvarchar(255) NULL,
    teReferencia_Terceira nvarchar(255) NULL,
    meObservacoes nvarchar(max) NULL,
    inLocalizacao int NULL,
    teLocalizacao nvarchar(255) NULL,
    loMilAnuncios bit NULL,
    teMarca_Descricao nvarchar(255) NULL,
    inFornecedor int NULL;

CREATE TABLE tbIva (
    byCodigo int NULL,
    nuTaxa decimal(18,4) NULL
);

CREATE TABLE tbFamilias (
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL
);

CREATE TABLE tbSubFamilias (
    inFamilia int NULL,
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL
);

CREATE TABLE tbMarcas (
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL,
    inTecDoc int NULL,
    loWeb bit NULL,
    inOrdem int NULL
);

ALTER TABLE tbFornecedores ADD
    loExterno bit NULL;

CREATE TABLE tbStocks (
    inArtigo int NULL,
    byArmazem int NULL,
    nuStock decimal(18,4) NULL
);

CREATE TABLE tbEquivalencias_Internas (
    inArtigo int NULL,
    inComponente int NULL
);

CREATE TABLE tbWebS_CatalogosArtigos (
    inArtigo int NULL,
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
    teCampo20 nvarchar(255) NULL
);

CREATE TABLE tbWebS_CatalogosDefinicoes (
    inFamilia int NULL,
    inSubFamilia int NULL,
    teDescricaoEspanhol nvarchar(255) NULL,
    teDescricaoMilAnuncios nvarchar(255) NULL,
    inPeso int NULL
);

CREATE TABLE tbWebS_ArtigosImagens (
    inArtigo int NULL,
    teCaminho nvarchar(255) NULL,
    inOrdem int NULL
);

CREATE TABLE tbWebS_PublicacoesArtigos (
    inArtigo int NULL,
    inPublicacao int NULL
);

ALTER TABLE tbClientes ADD
    teSegundo_Nome nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    teContacto nvarchar(255) NULL,
    teTelefone nvarchar(255) NULL,
    teSMS nvarchar(255) NULL,
    teMail nvarchar(255) NULL,
    teCategoria nvarchar(255) NULL,
    loInactivo bit NULL,
    loAutorizo_Transmissao_Dados bit NULL,
    dhData_Criacao datetime NULL,
    dhAlteracao_Data datetime NULL,
    teCaminho_Imagem nvarchar(255) NULL;

CREATE TABLE tbTemp_Clientes (
    inCodigo int NULL,
    imImagem varbinary(max) NULL
);

CREATE TABLE tbAmbitos (
    inCodigo int NULL,
    teDescricao nvarchar(255) NULL
);

CREATE TABLE tbArmazens (
    byCodigo int NULL,
    teDescricao nvarchar(255) NULL,
    byFilial int NULL
);

CREATE TABLE tbEmpresas (
    byCodigo int NULL,
    teDesignacao_Primeira nvarchar(255) NULL,
    teDesignacao_Segunda nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL
);


-- ==== zensazo-1 ====


-- ==== zensazo-2 ====

ALTER TABLE tbArtigos ADD
    teUnidade nvarchar(255) NULL,
    moPreco_Venda decimal(18,4) NULL,
    byIva int NULL,
    loInactivo bit NULL;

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

ALTER TABLE tbDocumentacao ADD
    inCodigo int NULL,
    teChave nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    teCaminho nvarchar(255) NULL;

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

CREATE TABLE tbEquivalencias_Internas (
    inArtigo int NULL,
    inComponente int NULL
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

CREATE TABLE tbFamilias (
    inCodigo int NOT NULL,
    teCaminho_Imagem nvarchar(255) NULL,
    teDescricao nvarchar(255) NULL,
    inOrdem int NULL,
    PRIMARY KEY (inCodigo)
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

ALTER TABLE tbFornecedores ADD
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
    loAlterado bit NULL;

ALTER TABLE tbFuncionarios ADD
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
    inNumeroDiasFerias int NULL;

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

CREATE TABLE tbIva (
    byCodigo int NOT NULL,
    nuTaxa float NULL,
    PRIMARY KEY (byCodigo)
);


-- ==== zensazo-3 ====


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
    PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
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

ALTER TABLE tbVendas_Linhas ADD
    teDescricao nvarchar(255) NULL,
    teReferencia nvarchar(255) NULL,
    moPreco_Unitario_Bruto decimal(18,4) NULL,
    nuIva_Taxa decimal(18,4) NULL,
    teUnidade nvarchar(255) NULL,
    moIva_Total_Valor decimal(18,4) NULL,
    moPreco_Total_Bruto decimal(18,4) NULL,
    moPreco_Total_Liquido decimal(18,4) NULL,
    moPreco_Unitario_Liquido decimal(18,4) NULL,
    inEntidade int NULL,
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
    teGuia_Tipo nvarchar(10) NULL,
    inGuia_Codigo int NULL,
    inGuia_Numero int NULL,
    teEncomenda_Tipo nvarchar(10) NULL,
    inEncomenda_Codigo int NULL,
    inEncomenda_Numero int NULL,
    tePosicao nvarchar(255) NULL,
    moPreco_Medio decimal(18,4) NULL,
    moPreco_Unitario_Bruto_Com_Iva decimal(18,4) NULL,
    moPreco_Total_Descontado_Com_Iva decimal(18,4) NULL,
    nuSeparados_Quantidade decimal(18,4) NULL,
    teCompra_Tipo nvarchar(10) NULL,
    inCompra_Numero int NULL,
    byCompras_Tipo tinyint NULL,
    byIntegracao_Tipo tinyint NULL,
    inEstado int NULL,
    inCodigo int IDENTITY(1,1) NOT NULL,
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
    loEnviado bit NULL;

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
    inCodigo int IDENTITY(1,1) NOT NULL,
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
    inCodigo int IDENTITY(1,1) NOT NULL,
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

CREATE TABLE tbViaturas_Cilindradas (
    inCodigo int NOT NULL,
    teDescricao nvarchar(255) NULL,
    inArtigo int NULL,
    inArtigo_IUC int NULL,
    PRIMARY KEY (inCodigo)
);

ALTER TABLE tbVendas_Cabecalhos ADD
    teNome nvarchar(255) NULL,
    teContribuinte nvarchar(255) NULL,
    dhData_Inicio datetime NULL,
    byVendedor tinyint NULL,
    byFilial tinyint NULL,
    inFecho_Numero int NULL,
    teContacto nvarchar(255) NULL,
    teTelemovel nvarchar(255) NULL,
    teTelefone nvarchar(255) NULL;


-- ==== zensazo-5 ====

