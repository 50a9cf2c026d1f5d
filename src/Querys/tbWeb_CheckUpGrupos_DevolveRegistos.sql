SELECT tbWeb_CheckUpGrupos.Id
      ,ISNULL(tbWeb_CheckUpGrupos.Descricao, '') Descricao
      ,ISNULL(tbWeb_CheckUpGrupos.Ordem, 0) Ordem
      ,ISNULL(tbWeb_CheckUpGrupos.Ativo, 0) Ativo
FROM tbWeb_CheckUpGrupos
WHERE tbWeb_CheckUpGrupos.Id > 0
    @Id
ORDER BY tbWeb_CheckUpGrupos.Ordem, tbWeb_CheckUpGrupos.Id
