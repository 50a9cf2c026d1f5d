/*
 * Copies byCodigo, teDescricao and byFilial from a DataRow. There is no parameterless constructor,
 * and both codes must parse as int or construction throws.
 */
using System;
using System.Data;

namespace Model.ZensazoSistema
{
    public class tbArmazens_Model
    {
        #region Propriedades
        public int byCodigo { get; set; }
        public string teDescricao { get; set; }
        public int byFilial { get; set; }
        #endregion

        #region Construtores
        public tbArmazens_Model(DataRow linha)
        {
            byCodigo = int.Parse(linha["byCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            byFilial = int.Parse(linha["byFilial"].ToString());
        }
        #endregion
    }
}
