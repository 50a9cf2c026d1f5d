/*
 * Holds a value and a quantity read from the ValorRapel and QuantidadeRapel columns, parsed from
 * their text. Both default to 0.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Rapel
{
    public class RapelModel
    {
        public decimal ValorRapel { get; set; }
        public decimal QuantidadeRapel { get; set; }

        public RapelModel()
        {
            ValorRapel = 0.00m;
            QuantidadeRapel = 0.00m;
        }

        public RapelModel(DataRow linha)
        {
            ValorRapel = Decimal.Parse(linha["ValorRapel"].ToString());
            QuantidadeRapel = Decimal.Parse(linha["QuantidadeRapel"].ToString());
        }
    }
}
