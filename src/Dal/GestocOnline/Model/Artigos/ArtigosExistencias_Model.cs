/*
 * Holds an article's stock quantity, cost, average cost and total, either zeroed or parsed from a
 * query row.
 */
using System.Data;

namespace Dal.GestocOnline.Model.Artigos
{
    public class ArtigosExistencias_Model
    {
        public ArtigosExistencias_Model()
        {
            this.Quantidade = 0.0M;
            this.PrecoCusto = 0.0M;
            this.PrecoCustoMedio = 0.0M;
            this.Total = 0.0M;
        }

        public ArtigosExistencias_Model(DataRow row)
        {
            // Quantidade comes from the column named Qtd. Every value is parsed from its text, so
            // a null column throws.
            this.Quantidade = decimal.Parse(row["Qtd"].ToString());
            this.PrecoCusto = decimal.Parse(row["PrecoCusto"].ToString());
            this.PrecoCustoMedio = decimal.Parse(row["PrecoCustoMedio"].ToString());
            this.Total = decimal.Parse(row["Total"].ToString());
        }

        public decimal Quantidade { get; set; }

        public decimal PrecoCustoMedio { get; set; }

        public decimal PrecoCusto { get; set; }

        public decimal Total { get; set; }
    }
}
