/*
 * Holds a code, a text and a day count, either set to 0 and empty by the parameterless constructor
 * or copied from a DataRow with nulls read as 0 or an empty string.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbCondicoes_Pagamento_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teDescricao { get; set; }
        public int inDias { get; set; }
        #endregion

        #region Construtores
        public tbCondicoes_Pagamento_Model()
        {
            byCodigo = 0;
            teDescricao = "";
            inDias = 0;
        }

        public tbCondicoes_Pagamento_Model(DataRow linha)
        {
            byCodigo = linha["byCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            // inDias keeps any int the column holds, including negatives; nothing here checks its
            // range.
            inDias = linha["inDias"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDias"]);
        }
        #endregion
    }
}
