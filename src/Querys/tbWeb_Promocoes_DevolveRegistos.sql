SELECT
    @paginado,
    tbWeb_Promocoes.inCodigo,
    ISNULL(tbWeb_Promocoes.tePromocao_Assunto, '') tePromocao_Assunto,
    ISNULL(tbWeb_Promocoes.tePromocao, '') tePromocao,
    ISNULL(tbWeb_Promocoes.dhDataInicio, '1980-01-01') dhDataInicio,
    ISNULL(tbWeb_Promocoes.dhDataFim, '1980-01-01') dhDataFim,
    ISNULL(tbWeb_Promocoes.byOperador, 0) byOperador
FROM tbWeb_Promocoes
WHERE 1=1 @inCodigo @dataIni @dataFim
ORDER BY tbWeb_Promocoes.dhDataInicio DESC, tbWeb_Promocoes.inCodigo DESC
