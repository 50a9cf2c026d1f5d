/*
 * Holds one document header: a type and number, three dates, a Matricula, Filial, Cliente, Nome,
 * Estado, TipoFecho and a decimal total. The parameterless constructor gives empty strings, zeros
 * and 1980-01-01 for each date. The DataRow constructor yields those same values for DBNull
 * columns, so a null in the row can't be told apart from an unset property. Each non-text column
 * is converted from its boxed value, not parsed from text.
 */
using System;
using System.Data;

namespace Model.PortalGestao
{
    public class VendasCabecalhosModel
    {
        #region Propriedades
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public string Matricula { get; set; }
        public int Filial { get; set; }
        public int Cliente { get; set; }
        public string Nome { get; set; }
        public int Estado { get; set; }
        public string TipoFecho { get; set; }
        public decimal TotalDocumento { get; set; }
        #endregion

        #region Construtores
        public VendasCabecalhosModel()
        {
            TipoDocumento = "";
            NumeroDocumento = 0;
            Data = DateTime.Parse("1980-01-01");
            DataInicio = DateTime.Parse("1980-01-01");
            DataFim = DateTime.Parse("1980-01-01");
            Matricula = "";
            Filial = 0;
            Cliente = 0;
            Nome = "";
            Estado = 0;
            TipoFecho = "";
            TotalDocumento = 0;
        }

        public VendasCabecalhosModel(DataRow linha)
        {
            TipoDocumento = linha["TipoDocumento"].ToString();
            NumeroDocumento = linha["NumeroDocumento"] == DBNull.Value ? 0 : Convert.ToInt32(linha["NumeroDocumento"]);
            // Each date column is tested for DBNull on its own. A row can therefore have Data set
            // while DataInicio and DataFim fall back to 1980-01-01.
            Data = linha["Data"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["Data"]);
            DataInicio = linha["DataInicio"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["DataInicio"]);
            // DataFim is not compared with DataInicio, so an end before the start is stored
            // unchanged.
            DataFim = linha["DataFim"] == DBNull.Value ? DateTime.Parse("1980-01-01") : Convert.ToDateTime(linha["DataFim"]);
            Matricula = linha["Matricula"].ToString();
            Filial = linha["Filial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Filial"]);
            Cliente = linha["Cliente"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Cliente"]);
            Nome = linha["Nome"].ToString();
            Estado = linha["Estado"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Estado"]);
            TipoFecho = linha["TipoFecho"].ToString();
            // TotalDocumento is taken from the row and not computed here.
            TotalDocumento = linha["TotalDocumento"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TotalDocumento"]);
        }
        #endregion
    }
}
