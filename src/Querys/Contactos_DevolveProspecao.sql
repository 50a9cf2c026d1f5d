SELECT ISNULL(tbContactos_Prospecao.teCondicao, '') AS Condicao
      ,tbContactos_Prospecao.loEstado AS Estado
      ,ISNULL(tbContactos_Prospecao.teObservacoes, '') AS Observacoes
FROM tbContactos_Prospecao
WHERE tbContactos_Prospecao.inContacto = @inContacto
ORDER BY tbContactos_Prospecao.inCodigo
