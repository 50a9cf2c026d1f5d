/*
 * Copies byCodigo, the two teDesignacao texts, teContribuinte and Total from a DataRow. This is
 * its only constructor, so every instance comes from a row in which byCodigo and Total parse as
 * int, while the text columns turn DBNull into empty strings.
 */
using System;
using System.Data;

namespace Model.ZensazoSistema
{
    public class tbEmpresas_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teDesignacao_Primeira { get; set; }
        public string teDesignacao_Segunda { get; set; }
        public string teContribuinte { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbEmpresas_Model(DataRow linha)
        {
            byCodigo = int.Parse(linha["byCodigo"].ToString());
            teDesignacao_Primeira = linha["teDesignacao_Primeira"].ToString();
            teDesignacao_Segunda = linha["teDesignacao_Segunda"].ToString();
            teContribuinte = linha["teContribuinte"].ToString();
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
