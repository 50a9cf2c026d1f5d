SELECT tbWeb_CheckUpItem.Id
      ,ISNULL(tbWeb_CheckUpItem.Ordem, '') Ordem
      ,ISNULL(tbWeb_CheckUpItem.Descricao, '') Descricao
      ,ISNULL(tbWeb_CheckUpItem.Ativo, 0) Ativo
      ,ISNULL(tbWeb_CheckUpItem.IdGrupo, 0) IdGrupo
      ,ISNULL(tbWeb_CheckUpItem.UtilizadorCriacao, '') UtilizadorCriacao
      ,ISNULL(tbWeb_CheckUpItem.DataCriacao, GETDATE()) DataCriacao
      ,ISNULL(tbWeb_CheckUpItem.UtilizadorAlteracao, '') UtilizadorAlteracao
      ,ISNULL(tbWeb_CheckUpItem.DataAlteracao, GETDATE()) DataAlteracao
FROM tbWeb_CheckUpItem
WHERE tbWeb_CheckUpItem.Id > 0
    @Id
    @Grupo
ORDER BY tbWeb_CheckUpItem.Ordem, tbWeb_CheckUpItem.Id
