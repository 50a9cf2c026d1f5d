/*
 * Holds one article's stock detail line, including a NumeroRegistos count carried on each row,
 * either zeroed or parsed from a query row.
 */
using System.Data;

namespace Dal.GestocOnline.Model.Artigos
{
    public class ArtigosExistenciasDetalhe_Model
    {
        public ArtigosExistenciasDetalhe_Model()
        {
            this.inNumero = 0;
            this.teReferencia = "";
            this.teDesignacao = "";
            this.moPreco_Custo_Medio = 0.0M;
            this.nuStock_Real = 0.0M;
            this.Total = 0.0M;
            this.NumeroRegistos = 0;
        }

        /// <summary>
        /// Every numeric value is turned to text and parsed back under the current culture. This
        /// accepts any numeric column type, but a null column becomes an empty string and makes the
        /// parse throw a FormatException.
        /// </summary>
        public ArtigosExistenciasDetalhe_Model(DataRow row)
        {
            this.inNumero = int.Parse(row["inNumero"].ToString());
            this.teReferencia = row["teReferencia"].ToString();
            this.teDesignacao = row["teDesignacao"].ToString();
            this.moPreco_Custo_Medio = decimal.Parse(row["moPreco_Custo_Medio"].ToString());
            this.nuStock_Real = decimal.Parse(row["nuStock_Real"].ToString());
            this.Total = decimal.Parse(row["Total"].ToString());
            this.NumeroRegistos = int.Parse(row["NumeroRegistos"].ToString());
        }

        public int inNumero { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }

        public decimal moPreco_Custo_Medio { get; set; }

        public decimal nuStock_Real { get; set; }

        public decimal Total { get; set; }

        public int NumeroRegistos { get; set; }
    }
}
