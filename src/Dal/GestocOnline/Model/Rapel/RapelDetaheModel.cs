/*
 * Holds one detail line of a document: type, number, reference, description, discounted unit
 * price, quantity and line total, plus a record count.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Rapel
{
    public class RapelDetaheModel
    {
        public string TipoDocumento { get; set; }
        public int Documento { get; set; }
        public string Referencia { get; set; }
        public string Designacao { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Total { get; set; }
        public int NRegistos { get; set; }

        public RapelDetaheModel()
        {
            TipoDocumento = "";
            Documento = 0;
            Referencia = "";
            Designacao = "";
            PrecoUnitario = 0.00m;
            Quantidade = 0.00m;
            Total = 0.00m;
            NRegistos = 0;
        }

        /// <summary>
        /// Column names differ from property names. Total comes from moPreco_Total_Descontado,
        /// while the column named Total fills NRegistos, so keep the two apart when the query
        /// changes. Each value is parsed from text, so a DBNull column throws.
        /// </summary>
        public RapelDetaheModel(DataRow linha)
        {
            TipoDocumento = linha["teDocumento_Tipo"].ToString();
            Documento = int.Parse(linha["inDocumento_Numero"].ToString());
            Referencia = linha["teReferencia"].ToString();
            Designacao = linha["teDesignacao"].ToString();
            PrecoUnitario = Decimal.Parse(linha["moPreco_Unitario_Descontado"].ToString());
            Quantidade = Decimal.Parse(linha["nuQuantidade"].ToString());
            Total = Decimal.Parse(linha["moPreco_Total_Descontado"].ToString());
            NRegistos = int.Parse(linha["Total"].ToString());
        }
    }
}
