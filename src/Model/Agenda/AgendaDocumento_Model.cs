/*
 * Holds one agenda document row, read column by column from a DataRow; every column named here
 * must exist, or the DataRow indexer throws ArgumentException.
 */
using System;
using System.Data;

namespace Model.Agenda
{
    public class AgendaDocumento_Model
    {
        #region Propriedades
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public string Matricula { get; set; }
        public int Cliente { get; set; }
        public string NomeCliente { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public int Estado { get; set; }
        public string DescricaoEstado { get; set; }
        public string FechoTipo { get; set; }
        public int Filial { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// NULL numeric columns become 0 and NULL dates become DateTime.MinValue, so a stored 0
        /// cannot be told apart from a NULL; text columns go through ToString, which turns DBNull
        /// into an empty string.
        /// </summary>
        public AgendaDocumento_Model(DataRow linha)
        {
            TipoDocumento = linha["TipoDocumento"].ToString();
            // Convert.ToInt32 rounds a fractional value to the nearest even integer, so 2.5
            // becomes 2, and it throws FormatException on non-numeric text.
            NumeroDocumento = linha["NumeroDocumento"] is DBNull ? 0 : Convert.ToInt32(linha["NumeroDocumento"]);
            Matricula = linha["Matricula"].ToString();
            Cliente = linha["Cliente"] is DBNull ? 0 : Convert.ToInt32(linha["Cliente"]);
            NomeCliente = linha["NomeCliente"].ToString();
            Marca = linha["Marca"].ToString();
            Modelo = linha["Modelo"].ToString();
            DataInicio = linha["DataInicio"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataInicio"]);
            DataFim = linha["DataFim"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(linha["DataFim"]);
            Estado = linha["Estado"] is DBNull ? 0 : Convert.ToInt32(linha["Estado"]);
            DescricaoEstado = linha["DescricaoEstado"].ToString();
            FechoTipo = linha["FechoTipo"].ToString();
            Filial = linha["Filial"] is DBNull ? 0 : Convert.ToInt32(linha["Filial"]);
        }
        #endregion
    }
}
