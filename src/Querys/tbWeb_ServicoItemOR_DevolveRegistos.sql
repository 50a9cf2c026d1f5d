SELECT tbWeb_ServicoItemOR.Id
      ,ISNULL(tbWeb_ServicoItemOR.IdServico, 0) IdServico
      ,ISNULL(tbWeb_ServicoItemOR.DocTipo, '') DocTipo
      ,ISNULL(tbWeb_ServicoItemOR.DocNum, 0) DocNum
      ,ISNULL(tbWeb_ServicoItemOR.Referencia, '') Referencia
      ,ISNULL(tbWeb_ServicoItemOR.Designacao, '') Designacao
      ,ISNULL(tbWeb_ServicoItemOR.Estado, '') Estado
      ,ISNULL(tbWeb_ServicoItemOR.CodigoTransacao, '') CodigoTransacao
      ,ISNULL(tbWeb_ServicoItemOR.ReferenciaGestoc, '') ReferenciaGestoc
      ,ISNULL(tbWeb_ServicoItemOR.Ativo, 0) Ativo
      ,ISNULL(tbWeb_ServicoItemOR.Ordem, 0) Ordem
      ,ISNULL(tbWeb_ServicoItemOR.Observacao, '') Observacao
      ,ISNULL(tbWeb_ServicoItemOR.UtilizadorCriacao, '') UtilizadorCriacao
      ,ISNULL(tbWeb_ServicoItemOR.DataCriacao, GETDATE()) DataCriacao
      ,ISNULL(tbWeb_ServicoItemOR.UtilizadorAlteracao, '') UtilizadorAlteracao
      ,ISNULL(tbWeb_ServicoItemOR.DataAlteracao, GETDATE()) DataAlteracao
      ,UPPER(ISNULL(tbWeb_ServicoGrupo.Designacao, '')) Grupo
      ,ISNULL(tbDossier_Conteudo.teChave, '') Ficheiro
FROM tbWeb_ServicoItemOR
    LEFT JOIN tbWeb_ServicoItem ON tbWeb_ServicoItemOR.IdServico = tbWeb_ServicoItem.Id
    LEFT JOIN tbWeb_ServicoGrupo ON tbWeb_ServicoItem.IdGrupo = tbWeb_ServicoGrupo.Id
    LEFT JOIN tbDossier_Conteudo ON tbWeb_ServicoItemOR.CodigoTransacao = tbDossier_Conteudo.teOrigem AND LEN(tbWeb_ServicoItemOR.CodigoTransacao) > 1
WHERE tbWeb_ServicoItemOR.Id > 0
    @Id
    @docNum
    @docTipo
    @referencia
ORDER BY tbWeb_ServicoItemOR.Ordem
