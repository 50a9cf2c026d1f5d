SELECT Cab.teDocumento_Tipo TipoDocumento
      ,Cab.inDocumento_Numero NumeroDocumento
      ,ISNULL(Cab.teProcesso, '') Matricula
      ,ISNULL(Cab.inEntidade, 0) Cliente
      ,ISNULL(Clientes.teNome, '') NomeCliente
      ,ISNULL(tbViaturas.teMarca, '') Marca
      ,ISNULL(tbViaturas.teModelo, '') Modelo
      ,Cab.dhData_Inicio DataInicio
      ,Cab.dhData_Fim DataFim
      ,ISNULL(Cab.inEstado, 0) Estado
      ,ISNULL(Estados.teDesignacao, '') DescricaoEstado
      ,ISNULL(Cab.teFecho_Tipo, '') FechoTipo
      ,ISNULL(Cab.byFilial, 0) Filial
FROM tbVendas_Cabecalhos Cab
    LEFT JOIN tbViaturas ON Cab.teProcesso = tbViaturas.teMatricula
    LEFT JOIN tbViaturas_Estados Estados ON Cab.inEstado = Estados.inCodigo
    LEFT JOIN tbClientes Clientes ON Cab.inEntidade = Clientes.inCodigo
WHERE Cab.inDocumento_Numero > 0
    AND ISNULL(Cab.teFecho_Tipo, '') = ''
    AND ISNULL(Cab.inEstado, 0) != 2
    AND Cab.dhData_Inicio <= CAST(@DataFim AS datetime)
    AND Cab.dhData_Fim >= CAST(@DataInicio AS datetime)
ORDER BY Cab.dhData_Inicio
