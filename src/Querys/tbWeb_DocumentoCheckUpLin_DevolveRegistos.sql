SELECT tbWeb_DocumentoCheckUpLin.DocNumero
      ,tbWeb_DocumentoCheckUpLin.DocTipo
      ,tbWeb_DocumentoCheckUpLin.IdCheckUpItem
      ,ISNULL(tbWeb_CheckUpItem.Descricao, '') Descricao
      ,ISNULL(tbWeb_DocumentoCheckUpLin.Valor1, 0) Valor1
      ,ISNULL(tbWeb_DocumentoCheckUpLin.Valor2, '') Valor2
      ,ISNULL(tbWeb_DocumentoCheckUpLin.UtilizadorCriacao, '') UtilizadorCriacao
      ,ISNULL(tbWeb_DocumentoCheckUpLin.DataCriacao, GETDATE()) DataCriacao
      ,ISNULL(tbWeb_DocumentoCheckUpLin.UtilizadorAlteracao, '') UtilizadorAlteracao
      ,ISNULL(tbWeb_DocumentoCheckUpLin.DataAlteracao, GETDATE()) DataAlteracao
FROM tbWeb_DocumentoCheckUpLin
    LEFT JOIN tbWeb_CheckUpItem ON tbWeb_DocumentoCheckUpLin.IdCheckUpItem = tbWeb_CheckUpItem.Id
WHERE tbWeb_DocumentoCheckUpLin.DocNumero > 0
    @DocNumero
    @DocTipo
    @IdCheckUpItem
ORDER BY tbWeb_DocumentoCheckUpLin.IdCheckUpItem
