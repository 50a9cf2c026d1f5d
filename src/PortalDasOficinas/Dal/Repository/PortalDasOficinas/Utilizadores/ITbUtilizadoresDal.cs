using System.Collections.Generic;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public interface ITbUtilizadoresDal
    {
        /// <summary>
        /// Devolve todos os registos da tabela Utilizadores
        /// </summary>
        /// <returns></returns>
        List<TbUtilizadores> DevolveTodos();

        /// <summary>
        /// Devolve uma linha da tabela Utilizadores a partir do código
        /// </summary>
        /// <param name="utilizador"></param>
        /// <returns></returns>
        TbUtilizadores DevolveRegistoPeloId(string utilizador);

        /// <summary>
        /// Devolve uma linha da tabela Utilizadores a partir do Nif
        /// </summary>
        /// <param name="nif"></param>
        /// <returns></returns>
        TbUtilizadores DevolveRegistoPeloNif(string nif);

        /// <summary>
        /// Adiciona um novo registo à tabela Utilizadores
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AdicionaRegisto(TbUtilizadores modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Altera o registo pedido na tabela Utilizadores
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AlteraRegisto(TbUtilizadores modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Altera a última data de acesso na tabela Utilizadores
        /// </summary>
        /// <param name="utilizador"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AlteraDataUltimoAcesso(string utilizador, out string saiMensagem, out int saiId);

        /// <summary>
        /// Altera a password na tabela Utilizadores
        /// </summary>
        /// <param name="utilizador"></param>
        /// <param name="password"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AlteraPassword(string utilizador, string password, out string saiMensagem, out int saiId);

        /// <summary>
        /// Apaga o registo pedido na tabela Utilizadores
        /// </summary>
        /// <param name="utilizador"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool ApagaRegisto(string utilizador, out string saiMensagem, out int saiId);

        /// <summary>
        /// Função que diz se o Utilizador existe
        /// </summary>
        /// <param name="utilizador"></param>
        /// <returns></returns>
        bool VerificaSeExiste(string utilizador);

        /// <summary>
        /// Funcção que diz se o Email existe
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        bool VerificaSeExistePeloEmail(string email);

        /// <summary>
        /// Função que diz se o Nif de Registo existe
        /// </summary>
        /// <param name="nif"></param>
        /// <returns></returns>
        bool VerificaSeExistePeloNifRegisto(string nif);

        /// <summary>
        /// Função que diz se o login é correcto
        /// </summary>
        /// <param name="utilizador"></param>
        /// <param name="senhaAcesso"></param>
        /// <returns></returns>
        bool LoginCorrecto(string utilizador, string senhaAcesso);

        /// <summary>
        /// Função que Confirma a conta
        /// </summary>
        /// <param name="utilizador"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool ConfirmarConta(string utilizador, out string saiMensagem, out int saiId);
    }
}
