/*
 * Links one image value to a notification id, either empty or filled from the Id, IdNotificacao
 * and Imagem columns of a DataRow.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Notificacoes
{
    public class tbNotificacoesImagens_Model
    {
        #region Propriedades
        public int Id { get; set; }
        public int IdNotificacao { get; set; }
        public string Imagem { get; set; }
        #endregion

        #region Construtores
        public tbNotificacoesImagens_Model()
        {
            Id = 0;
            IdNotificacao = 0;
            Imagem = "";
        }

        public tbNotificacoesImagens_Model(DataRow dataRow)
        {
            Id = dataRow.Field<int>("Id");
            IdNotificacao = dataRow.Field<int>("IdNotificacao");
            // Field<String> returns null for DBNull, so Imagem can be null here although the
            // default constructor uses an empty string.
            Imagem = dataRow.Field<String>("Imagem");
        }
        #endregion
    }
}
