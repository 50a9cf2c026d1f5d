SELECT tbWeb_ServicoGrupo.Id
      ,ISNULL(tbWeb_ServicoGrupo.Designacao, '') Designacao
      ,ISNULL(tbWeb_ServicoGrupo.Ordem, 0) Ordem
      ,ISNULL(tbWeb_ServicoGrupo.Ativo, 0) Ativo
FROM tbWeb_ServicoGrupo
WHERE tbWeb_ServicoGrupo.Id > 0
    @Id
ORDER BY tbWeb_ServicoGrupo.Ordem, tbWeb_ServicoGrupo.Id
