using System.Collections.Generic;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public interface ITbUtilizadoresLoginsExternosDal
    {
        /// <summary>
        /// Devolve todos os registos da tabela UtilizadoresLoginsExternos
        /// </summary>
        /// <returns></returns>
        List<TbUtilizadoresLoginsExternos> DevolveTodos();

        /// <summary>
        /// Devolve uma linha da tabela UtilizadoresLoginsExternos a partir do código
        /// </summary>
        /// <param name="utilizador"></param>
        /// <returns></returns>
        List<TbUtilizadoresLoginsExternos> DevolveRegistoPeloUtilizador(string utilizador);

        /// <summary>
        /// Devolve uma linha da tabela UtilizadoresLoginsExternos a partir do Fornecedor Login e Chave Login
        /// </summary>
        /// <param name="fornecedorLogin"></param>
        /// <param name="chaveLogin"></param>
        /// <returns></returns>
        TbUtilizadoresLoginsExternos DevolveRegistoPeloFornecedorLogin(string fornecedorLogin, string chaveLogin);

        /// <summary>
        /// Devolve uma linha da tabela UtilizadoresLoginsExternos a partir do Fornecedor Login e Utilizador
        /// </summary>
        /// <param name="fornecedorLogin"></param>
        /// <param name="utilizador"></param>
        /// <returns></returns>
        TbUtilizadoresLoginsExternos DevolveRegistoPeloFornecedorLoginUtilizador(string fornecedorLogin, string utilizador);

        /// <summary>
        /// Adiciona um novo registo à tabela UtilizadoresLoginsExternos
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AdicionaRegisto(TbUtilizadoresLoginsExternos modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Apaga o registo na tabela UtilizadoresLoginsExternos
        /// </summary>
        /// <param name="utilizador"></param>
        /// <param name="fornecedorLogin"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool ApagaRegisto(string utilizador, string fornecedorLogin, out string saiMensagem, out int saiId);

        /// <summary>
        /// Verifica se existe o registo na tabela UtilizadoresLoginsExternos
        /// </summary>
        /// <param name="utilizador"></param>
        /// <param name="fornecedorLogin"></param>
        /// <returns></returns>
        bool VerificaSeExiste(string utilizador, string fornecedorLogin);
    }
}
