SELECT tbWeb_DocumentoCheckUpcab.DocNumero
      ,tbWeb_DocumentoCheckUpcab.DocTipo
      ,ISNULL(tbWeb_DocumentoCheckUpcab.Matricula, '') Matricula
      ,ISNULL(tbWeb_DocumentoCheckUpcab.TextoLivre, '') TextoLivre
      ,ISNULL(tbWeb_DocumentoCheckUpcab.AvisosReparacao, '') AvisosReparacao
      ,ISNULL(tbWeb_DocumentoCheckUpcab.UtilizadorCriacao, '') UtilizadorCriacao
      ,ISNULL(tbWeb_DocumentoCheckUpcab.DataCriacao, GETDATE()) DataCriacao
      ,ISNULL(tbWeb_DocumentoCheckUpcab.UtilizadorAlteracao, '') UtilizadorAlteracao
      ,ISNULL(tbWeb_DocumentoCheckUpcab.DataAlteracao, GETDATE()) DataAlteracao
      ,@teEncomenda
      ,@teQuilometros
      ,@meTrabalhos_Efectuar
FROM tbWeb_DocumentoCheckUpcab
WHERE tbWeb_DocumentoCheckUpcab.DocNumero > 0
    @DocNumero
    @DocTipo
