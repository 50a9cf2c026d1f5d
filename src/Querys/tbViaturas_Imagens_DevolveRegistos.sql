SELECT
    tbViaturas_Imagens.inCodigo,
    ISNULL(tbViaturas_Imagens.inViatura_Marca, 0) inViatura_Marca,
    ISNULL(tbViaturas_Imagens.inViatura_Modelo, 0) inViatura_Modelo,
    ISNULL(tbViaturas_Imagens.inViatura_Modelo_Serie, 0) inViatura_Modelo_Serie,
    ISNULL(tbViaturas_Imagens.teCaminho_Imagem, '') teCaminho_Imagem,
    ISNULL(tbViaturas_Imagens.dhData_Criacao, '1980-01-01') dhData_Criacao,
    ISNULL(tbViaturas_Imagens.byOperador, 0) byOperador
FROM tbViaturas_Imagens
WHERE 1=1 @inViatura_Marca @inViatura_Modelo @inViatura_Serie
ORDER BY tbViaturas_Imagens.inCodigo
