using System.Collections.Generic;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores
{
    public interface ITbGruposUtilizadoresPaginasDal
    {
        /// <summary>
        /// Devolve todos os registos da tabela GruposUtilizadoresPaginas
        /// </summary>
        /// <returns></returns>
        List<TbGruposUtilizadoresPaginas> DevolveTodos();

        /// <summary>
        /// Adiciona um novo registo à tabela GruposUtilizadoresPaginas
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AdicionaRegisto(TbGruposUtilizadoresPaginas modelo, out string saiMensagem, out int saiId);

        /// <summary>
        /// Apaga o registo pedido na tabela GruposUtilizadoresPaginas
        /// </summary>
        /// <param name="idGrupoUtilizador"></param>
        /// <param name="controllerPagina"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool ApagaRegisto(int idGrupoUtilizador, string controllerPagina, out string saiMensagem, out int saiId);
    }
}
