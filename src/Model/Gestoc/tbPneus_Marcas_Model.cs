/*
 * Holds a code, a description and a Total count, built either with defaults or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbPneus_Marcas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbPneus_Marcas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            Total = 0;
        }

        /// <summary>
        /// There is no DBNull test here. A null inCodigo or Total makes Convert throw
        /// InvalidCastException, while a null teDescricao becomes empty text.
        /// </summary>
        public tbPneus_Marcas_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
            Total = Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
