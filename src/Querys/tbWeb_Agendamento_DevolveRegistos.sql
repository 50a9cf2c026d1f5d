SELECT
    @paginado,
    tbWebAgendamento.Id,
    ISNULL(tbWebAgendamento.IdEstado, 0) IdEstado,
    ISNULL(tbWebAgendamento.IdCliente, 0) IdCliente,
    ISNULL(tbWebAgendamento.Matricula, '') Matricula,
    ISNULL(tbWebAgendamento.Titulo, '') Titulo,
    ISNULL(tbWebAgendamento.Descricao, '') Descricao,
    ISNULL(tbWebAgendamento.Kms, 0) Kms,
    ISNULL(tbWebAgendamento.Data, '1980-01-01') Data,
    ISNULL(tbWebAgendamento.DataCriacao, '1980-01-01') DataCriacao,
    ISNULL(tbWebAgendamento.UtilizadorCriacao, '') UtilizadorCriacao
FROM tbWebAgendamento
WHERE 1=1 @Id @Cliente @Matricula @Estado
ORDER BY tbWebAgendamento.Data DESC, tbWebAgendamento.Id DESC
