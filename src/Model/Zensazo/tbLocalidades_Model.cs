using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbLocalidades_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teConta { get; set; }
        public string teImportacao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbLocalidades_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            teConta = "";
            teImportacao = "";
            Total = 0;
        }

        public tbLocalidades_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            teConta = linha["teConta"].ToString();
            teImportacao = linha["teImportacao"].ToString();
            // The row must carry a Total column. If it is absent the indexer throws, and if it is
            // DBNull the conversion throws, even though the other text fields would accept nulls.
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
