-- Tabelas da base de dados do Portal das Oficinas (PortalDasOficinas.Dal.*) que têm o nome de outras da base de dados
-- do Gestoc Online (Zensazo.sql, área online) e outras colunas: criadas em vez daquelas numa base de dados do portal.
CREATE TABLE tbUtilizadores (
    Utilizador nvarchar(100) NOT NULL PRIMARY KEY,
    IdGrupoUtilizador int NULL,
    SenhaAcesso nvarchar(255) NULL,
    ChaveDesbloqueio nvarchar(255) NULL,
    Chave nvarchar(255) NULL,
    UltimoAcesso datetime NULL,
    IdCliente int NULL,
    Ativo bit NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    NifRegisto nvarchar(20) NULL,
    Email nvarchar(255) NULL,
    Nome nvarchar(255) NULL,
    Telemovel nvarchar(50) NULL,
    Genero nvarchar(20) NULL,
    AgregadoNumeroAdultos int NULL,
    AgregadoNumeroCriancas int NULL,
    ContaConfirmada bit NULL,
    IdMembro int NULL
);

CREATE TABLE tbGruposUtilizadoresPaginas (
    IdGrupoUtilizador int NOT NULL,
    ControllerPagina nvarchar(100) NOT NULL,
    UtilizadorCriacao nvarchar(50) NULL,
    DataCriacao datetime NULL,
    UtilizadorAlteracao nvarchar(50) NULL,
    DataAlteracao datetime NULL,
    PRIMARY KEY (IdGrupoUtilizador, ControllerPagina)
);
