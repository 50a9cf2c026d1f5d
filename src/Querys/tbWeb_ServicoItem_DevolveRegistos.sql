SELECT tbWeb_ServicoItem.Id
      ,ISNULL(tbWeb_ServicoItem.IdGrupo, 0) IdGrupo
      ,ISNULL(tbWeb_ServicoGrupo.Designacao, '') Grupo
      ,ISNULL(tbWeb_ServicoItem.Referencia, '') Referencia
      ,ISNULL(tbWeb_ServicoItem.Designacao, '') Designacao
      ,ISNULL(tbWeb_ServicoItem.ReferenciaGestoc, '') ReferenciaGestoc
      ,ISNULL(tbWeb_ServicoItem.Ativo, 0) Ativo
FROM tbWeb_ServicoItem
    LEFT JOIN tbWeb_ServicoGrupo ON tbWeb_ServicoItem.IdGrupo = tbWeb_ServicoGrupo.Id
WHERE tbWeb_ServicoItem.Id > 0
    @Id
    @Referencia
    @Grupo
ORDER BY tbWeb_ServicoItem.Id
