SELECT @paginado,
    tbClientes.*
FROM tbClientes
WHERE 1 = 1 @inCodigo @teDescricao @teContacto @teContribuinte @loInativo @teNomeCliente
