SELECT tbContactos.inCodigo AS Id
      ,ISNULL(tbContactos.teNome, '') AS Nome
      ,ISNULL(tbContactos.teSegundo_Nome, '') AS Segundo_Nome
      ,ISNULL(tbContactos.teMorada, '') AS Morada
      ,ISNULL(tbContactos.teLocalidade, '') AS Localidade
      ,ISNULL(tbContactos.teCodigo_Postal, '') AS Codigo_Postal
      ,ISNULL(tbContactos.teTelefone, '') AS Telefone
      ,ISNULL(tbContactos.teFax, '') AS Fax
      ,ISNULL(tbContactos.teEmail, '') AS Email
      ,ISNULL(tbContactos.teSite, '') AS Site
      ,ISNULL(tbContactos.teSms, '') AS Sms
      ,ISNULL(tbContactos.teContacto_Preferencial, '') AS Contacto_Preferencial
      ,ISNULL(tbContactos.teZona, '') AS Zona
      ,ISNULL(tbContactos.teSubZona, '') AS SubZona
      ,ISNULL(tbContactos.teCategoria, '') AS Categoria
      ,ISNULL(tbContactos.teGestor, '') AS Gestor
      ,ISNULL(tbContactos.teContacto, '') AS Contacto
      ,ISNULL(tbContactos.teNib, '') AS Nib
      ,ISNULL(tbContactos.teActividade, '') AS Actividade
      ,ISNULL(tbContactos.teContribuinte, '') AS Contribuinte
      ,ISNULL(tbContactos.teVendedor, '') AS Vendedor
      ,ISNULL(tbContactos.teObservacoes, '') AS Observacoes
FROM tbContactos
WHERE tbContactos.inCodigo > 0
 @inCodigo
 @nome
ORDER BY tbContactos.teNome
