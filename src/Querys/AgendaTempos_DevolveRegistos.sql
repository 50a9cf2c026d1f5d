SELECT @paginado
      ,ISNULL(tbTempos.inFuncionario, 0) Funcionario
      ,ISNULL(func.teNome, '') NomeFuncionario
      ,ISNULL(tbTempos.teDocumento_Tipo, '') TipoDocumento
      ,ISNULL(tbTempos.inDocumento_Numero, 0) NumeroDocumento
      ,ISNULL(Cab.teProcesso, '') Matricula
      ,tbTempos.dhInicio DataInicio
      ,tbTempos.dhFim DataFim
      ,ISNULL(tbTempos.nuTempo, 0) Tempo
      ,ISNULL(tbTempos.inMotivo_Ocupacao, 0) MotivoOcupacao
FROM tbTempos
    LEFT JOIN tbFuncionarios func ON tbTempos.inFuncionario = func.byCodigo
    LEFT JOIN tbVendas_Cabecalhos Cab ON tbTempos.teDocumento_Tipo = Cab.teDocumento_Tipo AND tbTempos.inDocumento_Numero = Cab.inDocumento_Numero
WHERE tbTempos.inCodigo > 0
    @byFilial
    @dhInicio
    @dhFim
    @inFuncionario
    @inDocumento_Numero
    @teDocumento_Tipo
    @pesquisa
ORDER BY tbTempos.dhInicio, tbTempos.inCodigo
