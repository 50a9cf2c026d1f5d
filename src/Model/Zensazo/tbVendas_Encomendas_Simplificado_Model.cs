/*
 * Holds one order header summary: a number, a type text and two boolean flags, read from the
 * same-named DataRow columns. The DataRow constructor first chains to the parameterless one, so
 * every field starts at 0, an empty string or false. It then overwrites only the fields whose
 * column exists and is not DBNull, so a query returning fewer columns still yields a fully
 * initialised object.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbVendas_Encomendas_Simplificado_Model
    {
        #region Propriedades
        public int inEncomenda_Numero { get; set; }
        public string teEncomenda_Tipo { get; set; }
        public bool loEncomenda_Entrada { get; set; }
        public bool loEncomenda_Saida { get; set; }
        #endregion

        #region Construtores
        public tbVendas_Encomendas_Simplificado_Model()
        {
            // These defaults are also what remains after a DataRow load for any column that is
            // absent or null, so a 0 number cannot tell a missing value from a stored 0.
            inEncomenda_Numero = 0;
            teEncomenda_Tipo = "";
            loEncomenda_Entrada = false;
            loEncomenda_Saida = false;
        }

        /// <summary>
        /// A null row throws NullReferenceException at the first Columns check. Each value goes
        /// through Convert, so a boolean column holding an int 1 gives true, a string "1" throws
        /// FormatException, and the object is then never returned.
        /// </summary>
        public tbVendas_Encomendas_Simplificado_Model(DataRow linha) : this()
        {
            if (linha.Table.Columns.Contains("inEncomenda_Numero") && linha["inEncomenda_Numero"] != DBNull.Value) inEncomenda_Numero = Convert.ToInt32(linha["inEncomenda_Numero"]);
            if (linha.Table.Columns.Contains("teEncomenda_Tipo") && linha["teEncomenda_Tipo"] != DBNull.Value) teEncomenda_Tipo = linha["teEncomenda_Tipo"].ToString();
            if (linha.Table.Columns.Contains("loEncomenda_Entrada") && linha["loEncomenda_Entrada"] != DBNull.Value) loEncomenda_Entrada = Convert.ToBoolean(linha["loEncomenda_Entrada"]);
            if (linha.Table.Columns.Contains("loEncomenda_Saida") && linha["loEncomenda_Saida"] != DBNull.Value) loEncomenda_Saida = Convert.ToBoolean(linha["loEncomenda_Saida"]);
        }
        #endregion
    }
}
