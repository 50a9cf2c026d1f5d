SELECT
    tbFuncionarios_Grupos.inCodigo,
    tbFuncionarios_Grupos.teDescricao,
    tbFuncionarios_Grupos.teCor,
    tbFuncionarios_Grupos.teSigla,
    tbFuncionarios_Grupos.teCaminho_Imagem
FROM tbFuncionarios_Grupos
WHERE tbFuncionarios_Grupos.inCodigo > 0
    @inCodigo
    @teDescricao
