/*
 * Holds a code and a description, either left at zero and empty or read from a DataRow's
 * same-named columns.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbTipo_Servico_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        #endregion

        #region Construtores
        public tbTipo_Servico_Model()
        {
            inCodigo = 0;
            teDescricao = "";
        }

        public tbTipo_Servico_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDescricao = linha["teDescricao"].ToString();
        }
        #endregion
    }
}
