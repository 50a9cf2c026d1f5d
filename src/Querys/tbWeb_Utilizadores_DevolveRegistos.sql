SELECT
    @paginado,
    tbWeb_Utilizadores.Utilizador,
    ISNULL(tbWeb_Utilizadores.SenhaAcesso, '') SenhaAcesso,
    ISNULL(tbWeb_Utilizadores.ChaveDesbloqueio, '') ChaveDesbloqueio,
    ISNULL(tbWeb_Utilizadores.Chave, '') Chave,
    ISNULL(tbWeb_Utilizadores.UltimoAcesso, '1980-01-01') UltimoAcesso,
    ISNULL(tbWeb_Utilizadores.IdCliente, 0) IdCliente,
    ISNULL(tbWeb_Utilizadores.NifRegisto, '') NifRegisto,
    ISNULL(tbWeb_Utilizadores.Email, '') Email,
    ISNULL(tbWeb_Utilizadores.Nome, '') Nome,
    ISNULL(tbWeb_Utilizadores.Telemovel, '') Telemovel,
    ISNULL(tbWeb_Utilizadores.Genero, '') Genero,
    ISNULL(tbWeb_Utilizadores.AgregadoNumeroAdultos, 0) AgregadoNumeroAdultos,
    ISNULL(tbWeb_Utilizadores.AgregadoNumeroCriancas, 0) AgregadoNumeroCriancas,
    ISNULL(tbWeb_Utilizadores.ContaConfirmada, 0) ContaConfirmada,
    ISNULL(tbWeb_Utilizadores.Ativo, 0) Ativo,
    ISNULL(tbWeb_Utilizadores.UtilizadorCriacao, '') UtilizadorCriacao,
    ISNULL(tbWeb_Utilizadores.DataCriacao, '1980-01-01') DataCriacao,
    ISNULL(tbWeb_Utilizadores.UtilizadorAlteracao, '') UtilizadorAlteracao,
    ISNULL(tbWeb_Utilizadores.DataAlteracao, '1980-01-01') DataAlteracao,
    ISNULL(tbWeb_Utilizadores.Morada, '') Morada,
    ISNULL(tbWeb_Utilizadores.CodigoPostal, '') CodigoPostal,
    ISNULL(tbWeb_Utilizadores.Localidade, '') Localidade,
    ISNULL(tbWeb_Utilizadores.Validado, 0) Validado
FROM tbWeb_Utilizadores
WHERE 1=1 @Utilizador @IdCliente @NifRegisto @Email @Nome
ORDER BY tbWeb_Utilizadores.Utilizador
