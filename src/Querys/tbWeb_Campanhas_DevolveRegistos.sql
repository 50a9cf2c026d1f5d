SELECT
    @paginado,
    tbWeb_Campanhas.inRegisto,
    ISNULL(tbWeb_Campanhas.teDesignacao, '') teDesignacao,
    ISNULL(tbWeb_Campanhas.inMarca, 0) inMarca,
    ISNULL(tbWeb_Campanhas.loAtivo, 0) loAtivo,
    ISNULL(tbWeb_Campanhas.dhData_Inicio, '1980-01-01') dhData_Inicio,
    ISNULL(tbWeb_Campanhas.dhData_Fim, '1980-01-01') dhData_Fim,
    ISNULL(tbWeb_Campanhas.dhData_Criacao, '1980-01-01') dhData_Criacao,
    ISNULL(tbWeb_Campanhas.byOperador, 0) byOperador
FROM tbWeb_Campanhas
WHERE 1=1 @inRegisto @inMarca @dataIni @dataFim @entreDatas
ORDER BY tbWeb_Campanhas.inRegisto
