using System.Collections.Generic;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores
{
    public interface ITbGruposUtilizadoresDal
    {
        /// <summary>
        /// Devolve todos os registos da tabela Grupos de Utilizadores
        /// </summary>
        /// <returns></returns>
        List<TbGruposUtilizadores> DevolveTodos();

        /// <summary>
        /// Devolve uma linha da tabela de Grupos de Utilizadores
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        TbGruposUtilizadores DevolveRegistoPeloId(int id);

        /// <summary>
        /// Adiciona um novo registo à tabela de Grupos de Utilizadores
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AdicionaRegisto(TbGruposUtilizadores modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Altera o registo pedido na tabela de Grupos de Utilizadores
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AlteraRegisto(TbGruposUtilizadores modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Apaga o registo pedido na tabela de Grupos de Utilizadores
        /// </summary>
        /// <param name="id"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool ApagaRegisto(int id, out string saiMensagem, out int saiId);

        /// <summary>
        /// Verifica se existe registo com esta Designação
        /// </summary>
        /// <param name="id"></param>
        /// <param name="designacao"></param>
        /// <returns></returns>
        bool VerificaSeExiste(int id, string designacao);
    }
}
