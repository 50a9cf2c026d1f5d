SELECT @paginado,
    tbClientes.inCodigo,
    ISNULL(tbClientes.teNome, '') teNome,
    ISNULL(tbClientes.teSegundo_Nome, '') teSegundo_Nome,
    ISNULL(tbClientes.teContribuinte, '') teContribuinte,
    ISNULL(tbClientes.teContacto, '') teContacto,
    ISNULL(tbClientes.teTelefone, '') teTelefone,
    ISNULL(tbClientes.teSMS, '') teSMS,
    ISNULL(tbClientes.teMail, '') teMail,
    ISNULL(tbClientes.loInactivo, 0) loInactivo,
    ISNULL(tbClientes.loAutorizo_Transmissao_Dados, 0) loAutorizo_Transmissao_Dados,
    ISNULL(tbClientes.teCaminho_Imagem, '') teCaminho_Imagem
FROM tbClientes
WHERE 1 = 1 @inCodigo @teDescricao @teContacto @teContribuinte @loInativo @teNomeCliente
