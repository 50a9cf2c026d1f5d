SELECT
    tbWeb_Promocoes_Conteudo.inCodigo,
    tbWeb_Promocoes_Conteudo.inPromocao,
    ISNULL(tbWeb_Promocoes_Conteudo.teCaminho, '') teCaminho
FROM tbWeb_Promocoes_Conteudo
WHERE 1=1 @inCodigo @inPromocao
ORDER BY tbWeb_Promocoes_Conteudo.inPromocao, tbWeb_Promocoes_Conteudo.inCodigo
