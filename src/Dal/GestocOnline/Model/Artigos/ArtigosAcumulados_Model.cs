/*
 * Holds one month's sales, credits and totals for the current and the previous year, either zeroed
 * or filled from a query row.
 */
using System.Data;

namespace Dal.GestocOnline.Model.Artigos
{
    public class ArtigosAcumulados_Model
    {
        public ArtigosAcumulados_Model()
        {
            this.Mes = "";
            this.MesNumero = 0;
            this.VendasAno = 0.0M;
            this.VendasAnoAnterior = 0.0M;
            this.CreditosAno = 0.0M;
            this.CreditosAnoAnterior = 0.0M;
            this.TotalAno = 0.0M;
            this.TotalAnoAnterior = 0.0M;
        }

        /// <summary>
        /// Field&lt;int&gt; and Field&lt;decimal&gt; need each column to be of exactly that type
        /// and non-null, otherwise they throw an InvalidCastException. Mes goes through ToString,
        /// so a null there becomes an empty string instead.
        /// </summary>
        public ArtigosAcumulados_Model(DataRow dataRow)
        {
            this.Mes = dataRow["Mes"].ToString();
            this.MesNumero = dataRow.Field<int>("MesNumero");
            this.VendasAno = dataRow.Field<decimal>("VendasAno");
            this.VendasAnoAnterior = dataRow.Field<decimal>("VendasAnoAnterior");
            this.CreditosAno = dataRow.Field<decimal>("CreditosAno");
            this.CreditosAnoAnterior = dataRow.Field<decimal>("CreditosAnoAnterior");
            this.TotalAno = dataRow.Field<decimal>("TotalAno");
            this.TotalAnoAnterior = dataRow.Field<decimal>("TotalAnoAnterior");
        }

        public int MesNumero { get; set; }

        public string Mes { get; set; }

        public decimal VendasAnoAnterior { get; set; }

        public decimal CreditosAnoAnterior { get; set; }

        public decimal TotalAnoAnterior { get; set; }

        public decimal VendasAno { get; set; }

        public decimal CreditosAno { get; set; }

        public decimal TotalAno { get; set; }
    }
}
