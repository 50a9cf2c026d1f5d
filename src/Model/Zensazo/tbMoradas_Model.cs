using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbMoradas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inEntidade { get; set; }
        /// <summary>
        /// The class pairs the owner number with this type text. Nothing here checks that the pair
        /// refers to an existing owner.
        /// </summary>
        public string teEntidade_Tipo { get; set; }
        public string teMorada { get; set; }
        public string teCodigo_Postal { get; set; }
        public string teLocalidade { get; set; }
        #endregion

        #region Construtores
        public tbMoradas_Model()
        {
            inCodigo = 0;
            inEntidade = 0;
            teEntidade_Tipo = "";
            teMorada = "";
            teCodigo_Postal = "";
            teLocalidade = "";
        }

        /// <summary>
        /// Four text columns become "" when DBNull. inCodigo and inEntidade throw on DBNull.
        /// </summary>
        public tbMoradas_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            inEntidade = Convert.ToInt32(linha["inEntidade"]);
            teEntidade_Tipo = linha["teEntidade_Tipo"].ToString();
            teMorada = linha["teMorada"].ToString();
            teCodigo_Postal = linha["teCodigo_Postal"].ToString();
            teLocalidade = linha["teLocalidade"].ToString();
        }
        #endregion
    }
}
