using System.Collections.Generic;
using PortalDasOficinas.Dal.AdoNet.Sql;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public interface ITbUtilizadoresHistoricoAcessosDal
    {
        /// <summary>
        /// Devolve todos os registos da tabela UtilizadoresHistoricoAcessos
        /// </summary>
        /// <returns></returns>
        List<TbUtilizadoresHistoricoAcessos> DevolveTodos();

        /// <summary>
        /// Devolve uma linha da tabela UtilizadoresHistoricoAcessos a partir do código
        /// </summary>
        /// <param name="utilizador"></param>
        /// <returns></returns>
        List<TbUtilizadoresHistoricoAcessos> DevolveRegistoPeloUtilizador(string utilizador);

        /// <summary>
        /// Adiciona um novo registo à tabela UtilizadoresHistoricoAcessos
        /// 
        /// Em TipoAcesso:
        /// 0 – Login com credenciais da plataforma
        /// 1 – Login com contas externas
        /// </summary>
        /// <param name="modelo"></param>
        /// <param name="saiMensagem"></param>
        /// <param name="saiId"></param>
        /// <returns></returns>
        bool AdicionaRegisto(TbUtilizadoresHistoricoAcessos modelo, out string saiMensagem, out int saiId);

    }
}
