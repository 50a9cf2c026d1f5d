/*
 * Builds a two-field object from a DataRow by copying its inCodigo and teDescricao columns.
 */
using System;
using System.Data;

namespace Model.GestocSistema
{
    public class tbOperadores_Perfil_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbOperadores_Perfil_Model(DataRow linha)
        {
            // The value is parsed from its text form, so a DBNull column gives empty text and
            // throws FormatException instead of becoming 0.
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
