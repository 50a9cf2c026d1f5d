/*
 * Holds byArmazem, inFornecedor and teNome read from one DataRow, with DBNull mapped to 0 or an
 * empty string. It has no parameterless constructor, so it can only be built from a row carrying
 * all three columns.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbArmazens_Fornecedores_Internos_Model
    {
        #region Propriedades
        public int byArmazem { get; set; }
        public int inFornecedor { get; set; }
        public string teNome { get; set; }
        #endregion

        #region Construtores
        public tbArmazens_Fornecedores_Internos_Model(DataRow linha)
        {
            byArmazem = linha["byArmazem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byArmazem"]);
            inFornecedor = linha["inFornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor"]);
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
        }
        #endregion
    }
}
