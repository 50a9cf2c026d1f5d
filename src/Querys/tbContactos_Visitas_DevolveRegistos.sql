SELECT tbContactos_Visitas.inCodigo, tbContactos_Visitas.inContacto, tbContactos_Visitas.dhData, tbContactos_Visitas.teObservacoes
FROM tbContactos_Visitas
WHERE tbContactos_Visitas.inCodigo > 0 @inContacto
