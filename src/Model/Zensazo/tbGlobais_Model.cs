using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbGlobais_Model
    {
        #region Propriedades
        public string teDesignacao { get; set; }
        public string teValor { get; set; }
        public string teIdentificacao { get; set; }
        public string teDescricao { get; set; }
        public bool loInterna { get; set; }
        public string teGrupo { get; set; }
        public string teCategoria { get; set; }
        #endregion

        #region Construtores
        public tbGlobais_Model()
        {
            teDesignacao = "";
            teValor = "";
            teIdentificacao = "";
            teDescricao = "";
            loInterna = false;
            teGrupo = "";
            teCategoria = "";
        }

        /// <summary>
        /// The six text columns tolerate DBNull through ToString, which gives "".
        /// </summary>
        public tbGlobais_Model(DataRow linha)
        {
            teDesignacao = linha["teDesignacao"].ToString();
            teValor = linha["teValor"].ToString();
            teIdentificacao = linha["teIdentificacao"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            // loInterna is the only non-text column, and therefore the only one where DBNull
            // throws. An integer 1 becomes true, but the text "1" throws FormatException.
            loInterna = Convert.ToBoolean(linha["loInterna"]);
            teGrupo = linha["teGrupo"].ToString();
            teCategoria = linha["teCategoria"].ToString();
        }
        #endregion
    }
}
