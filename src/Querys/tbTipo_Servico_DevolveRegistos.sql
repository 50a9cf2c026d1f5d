SELECT
    tbTipo_Servico.inCodigo,
    tbTipo_Servico.teDescricao
FROM tbTipo_Servico
WHERE tbTipo_Servico.inCodigo > 0
    @inCodigo
    @teDescricao
