SELECT
    tbCabecalhos_Servicos.teDocumento_Tipo,
    tbCabecalhos_Servicos.inDocumento_Numero,
    tbCabecalhos_Servicos.inServico,
    tbCabecalhos_Servicos.teDescricao
FROM tbCabecalhos_Servicos
WHERE 1=1
    @teDocumento_Tipo
    @inDocumento_Numero
    @inServico
ORDER BY tbCabecalhos_Servicos.inServico
