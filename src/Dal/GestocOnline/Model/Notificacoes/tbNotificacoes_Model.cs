/*
 * Holds one notification with its date, remarks and creating user, built empty or from a DataRow
 * with columns of the same names.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Notificacoes
{
    public class tbNotificacoes_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public DateTime Data { get; set; }
        public string Observacoes { get; set; }
        public String UtilizadorCriacao { get; set; }
        #endregion

        #region Construtores
        public tbNotificacoes_Model()
        {
            Id = 0;
            Data = DateTime.Now;
            Observacoes = "";
            UtilizadorCriacao = "";
        }

        /// <summary>
        /// Field&lt;DateTime&gt; throws on a DBNull Data, while the two string fields come back
        /// null for DBNull.
        /// </summary>
        public tbNotificacoes_Model(DataRow dataRow)
        {
            Id = dataRow.Field<int>("Id");
            Data = dataRow.Field<DateTime>("Data");
            Observacoes = dataRow.Field<String>("Observacoes");
            UtilizadorCriacao = dataRow.Field<String>("UtilizadorCriacao");
        }
        #endregion
    }
}
