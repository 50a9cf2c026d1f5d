SELECT
    tbClientes_Contactos.inCodigo,
    tbClientes_Contactos.inCliente,
    tbClientes_Contactos.teNome,
    tbClientes_Contactos.teTelefone,
    tbClientes_Contactos.teEmail
FROM tbClientes_Contactos
WHERE 1=1
    @inCliente
ORDER BY tbClientes_Contactos.inCodigo
