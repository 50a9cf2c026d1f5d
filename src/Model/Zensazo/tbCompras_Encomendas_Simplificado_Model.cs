/*
 * Loads four properties from a DataRow, or sets them to 0, an empty string and false; only
 * teEncomenda_Tipo is read without a DBNull test.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbCompras_Encomendas_Simplificado_Model
    {
        #region Propriedades
        public int inEncomenda_Numero { get; set; }
        public string teEncomenda_Tipo { get; set; }
        public bool loEncomenda_Entrada { get; set; }
        public bool loEncomenda_Saida { get; set; }
        #endregion

        #region Construtores
        public tbCompras_Encomendas_Simplificado_Model()
        {
            inEncomenda_Numero = 0;
            teEncomenda_Tipo = "";
            loEncomenda_Entrada = false;
            loEncomenda_Saida = false;
        }

        public tbCompras_Encomendas_Simplificado_Model(DataRow linha)
        {
            inEncomenda_Numero = linha["inEncomenda_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEncomenda_Numero"]);
            // No DBNull test is needed here, because DBNull.Value.ToString() returns an empty
            // string. A NULL cell therefore still yields "", like the parameterless constructor.
            teEncomenda_Tipo = linha["teEncomenda_Tipo"].ToString();
            loEncomenda_Entrada = linha["loEncomenda_Entrada"] == DBNull.Value ? false : Convert.ToBoolean(linha["loEncomenda_Entrada"]);
            loEncomenda_Saida = linha["loEncomenda_Saida"] == DBNull.Value ? false : Convert.ToBoolean(linha["loEncomenda_Saida"]);
        }
        #endregion
    }
}
