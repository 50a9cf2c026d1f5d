/*
 * Holds a code and a description, either left at zero and empty or read from a DataRow's inCodigo
 * and teDescricao columns.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbRotas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbRotas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
        }

        public tbRotas_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
