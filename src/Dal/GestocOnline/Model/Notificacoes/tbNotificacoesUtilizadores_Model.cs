/*
 * Records that a user is linked to a notification at a given time, built empty or from a DataRow.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Notificacoes
{
    public class tbNotificacoesUtilizadores_Model
    {
        #region Propriedades
        public int IdNotificacao { get; set; }
        public String IdUtilizador { get; set; }
        public DateTime Data { get; set; }
        #endregion

        #region Construtores
        public tbNotificacoesUtilizadores_Model()
        {
            IdNotificacao = 0;
            IdUtilizador = "";
            // A new instance is stamped with the current local time, not with a fixed default.
            Data = DateTime.Now;
        }

        public tbNotificacoesUtilizadores_Model(DataRow dataRow)
        {
            IdNotificacao = dataRow.Field<int>("IdNotificacao");
            IdUtilizador = dataRow.Field<String>("IdUtilizador");
            // Field<DateTime> throws if the Data column is DBNull.
            Data = dataRow.Field<DateTime>("Data");
        }
        #endregion
    }
}
