using System.Collections.Generic;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Campanhas;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Clientes
{
    /// <summary>
    /// The write methods return a bool and pass a message and an id through out parameters. C#
    /// makes every implementation assign both on all paths, including failure.
    /// </summary>
    public interface ITbCampanhasDal
    {
        /// <summary>
        /// Devolve registos Filtrados por Membro
        /// </summary>
        /// <param name="idMembro"></param>
        /// <returns></returns>
        List<TbCampanhas> DevolveTodos(int idMembro);

        /// <summary>
        /// Devolve uma linha da tabela escolhida
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        TbCampanhas DevolveRegistoPeloId(int id);

        /// <summary>
        /// Adiciona um novo registo à tabela
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AdicionaRegisto(TbCampanhas modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Altera o registo pedido na tabela
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AlteraRegisto(TbCampanhas modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Apaga o registo pedido na tabela
        /// </summary>
        /// <param name="id"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);
    }
}
