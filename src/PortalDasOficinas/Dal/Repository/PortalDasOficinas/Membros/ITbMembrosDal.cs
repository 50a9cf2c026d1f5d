using System.Collections.Generic;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Membros;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Membros
{
    public interface ITbMembrosDal
    {
        /// <summary>
        /// Devolve todos os registos da tabela Membros
        /// </summary>
        /// <returns></returns>
        List<TbMembros> DevolveTodos();

        /// <summary>
        /// Devolve uma linha da tabela Membros
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        TbMembros DevolveRegistoPeloId(int id);

        /// <summary>
        /// Adiciona um novo registo à tabela Membros
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AdicionaRegisto(TbMembros modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Altera o registo pedido na tabela Membros
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AlteraRegisto(TbMembros modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Apaga o registo pedido na tabela Membros
        /// </summary>
        /// <param name="id"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);

    }
}
