/*
 * Has no parameterless constructor, so it is built only from a DataRow in which inCodigo and Total
 * parse as int, while teDescricao accepts DBNull as an empty string.
 */
using System;
using System.Data;

namespace Model.ZensazoSistema
{
    public class tbAmbitos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbAmbitos_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
