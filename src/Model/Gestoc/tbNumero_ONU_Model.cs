/*
 * Holds an inArtigo code with a teCodigo, a description, an loAlterado flag and a Total, built
 * either with defaults or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbNumero_ONU_Model
    {
        #region Propriedades
        public int inArtigo { get; set; }
        public string teCodigo { get; set; }
        public string teDescricao { get; set; }
        public bool loAlterado { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbNumero_ONU_Model()
        {
            inArtigo = 0;
            teCodigo = "";
            teDescricao = "";
            loAlterado = false;
            Total = 0;
        }

        /// <summary>
        /// The numeric and flag columns are converted without a DBNull test. A null in inArtigo,
        /// loAlterado or Total makes Convert throw InvalidCastException. A null teCodigo or
        /// teDescricao still becomes empty text.
        /// </summary>
        public tbNumero_ONU_Model(DataRow linha)
        {
            inArtigo = Convert.ToInt32(linha["inArtigo"]);
            teCodigo = linha["teCodigo"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            loAlterado = Convert.ToBoolean(linha["loAlterado"]);
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
