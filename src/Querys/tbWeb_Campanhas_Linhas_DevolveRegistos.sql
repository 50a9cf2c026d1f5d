SELECT
    @paginado,
    tbWeb_Campanhas_Linhas.inRegisto,
    ISNULL(tbWeb_Campanhas_Linhas.inCampanha, 0) inCampanha,
    ISNULL(tbWeb_Campanhas_Linhas.inArtigo, 0) inArtigo,
    ISNULL(tbWeb_Campanhas_Linhas.moValor, 0) moValor,
    ISNULL(tbWeb_Campanhas_Linhas.moDesconto, 0) moDesconto,
    ISNULL(tbWeb_Campanhas_Linhas.nuQuantidade, 0) nuQuantidade,
    ISNULL(tbWeb_Campanhas_Linhas.dhData_Criacao, '1980-01-01') dhData_Criacao,
    ISNULL(tbWeb_Campanhas_Linhas.byOperador, 0) byOperador,
    ISNULL(tbWeb_Campanhas_Linhas.dhData_Alteracao, '1980-01-01') dhData_Alteracao,
    ISNULL(tbWeb_Campanhas_Linhas.byOperador_Alteracao, 0) byOperador_Alteracao
FROM tbWeb_Campanhas_Linhas
WHERE 1=1 @inRegisto @inCampanha
ORDER BY tbWeb_Campanhas_Linhas.inRegisto
