/*
 * Finds the notification schedule entries that are due at the server's current time. Each entry is
 * joined with its report definition and returned as a NotificacoesModel. The result depends on the
 * moment of the call, because the match uses the server clock.
 */
using Model.Notificacoes;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Dal.Notificacoes
{
    public class NotificacoesDal
    {
        //FAZER A LIGAÇÃO A BASE DE DADOS
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public NotificacoesDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }


        public List<NotificacoesModel> DevolveNotificacoes()
        {
            string SQLQuery = "";

            SQLQuery = "select tbWeb_NotificacoesRelatorios.CaminhoReport, " + 
          "          tbWeb_NotificacoesRelatorios.ModeloHtml, " +
          "          tbWeb_NotificacoesRelatorios.Html, " +
          "          tbWeb_NotificacoesRelatorios.Nome, " +
          "          tbWeb_NotificacoesAgenda.IdEmpresa, " +
          "          tbWeb_NotificacoesAgenda.IdGruposFuncionarios,  " +
          "          tbWeb_NotificacoesAgenda.IdFuncionarios, " +
          "          tbWeb_NotificacoesAgenda.EmailGeral " +
          "  from tbWeb_NotificacoesAgenda " +
          "      inner join tbWeb_NotificacoesRelatorios on tbWeb_NotificacoesAgenda.IdRelatorio=tbWeb_NotificacoesRelatorios.Id " + 
          "   where datepart(weekday,getdate())=SqlWeekDay and DATEPART(hour,getdate())=DATEPART(hour,HoraEnvio) " +
          " and DATEPART(MINUTE,getdate())=DATEPART(MINUTE,HoraEnvio) ";


            List<NotificacoesModel> returnData = coneccao.GetRegistos(SQLQuery, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable().Select(tabela => new NotificacoesModel(tabela)).ToList();

            return returnData;
        }

    }
}
