/*
 * Builds an instance only from a DataRow, turning a NULL inFornecedor into 0 and a NULL teNome
 * into an empty string; a missing column makes the indexer throw.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCompras_Fornecedores
    {
        #region Propriedades
        public int inFornecedor { get; set; }
        public string teNome { get; set; }
        #endregion

        #region Construtores
        public tbCompras_Fornecedores(DataRow linha)
        {
            inFornecedor = linha["inFornecedor"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFornecedor"]);
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
        }
        #endregion
    }
}
