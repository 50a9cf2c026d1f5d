SELECT
    tbRapel.inCodigo,
    tbRapel.teEntidade_Tipo,
    tbRapel.inEntidade,
    tbRapel.inMarca,
    tbRapel.teCategoria,
    tbRapel.inFamilia,
    tbRapel.inSubFamilia,
    tbRapel.inArtigo_Grupo,
    tbRapel.teNome,
    tbRapel.moTotal_Compras,
    tbRapel.moTotal_Quantidade,
    tbRapel.dhData_Inicio,
    tbRapel.dhData_Fim,
    tbRapel.moPercentagem_Devolucao,
    tbRapel.moTotal_Compras_Maximo,
    tbRapel.moTotal_Quantidade_Maximo
FROM tbRapel
WHERE tbRapel.inCodigo > 0
    @inCodigo
    @tipoEntidade
    @teCategoria
    @inEntidade
    @data
ORDER BY tbRapel.inCodigo
