/*
 * Describes one equivalence result: the queried reference and brand, plus an equivalent article's
 * id, reference, designation, brand id and name, price and two stock figures. It is built only
 * from a DataRow. DBNull numeric columns turn into 0, and text columns pass through ToString.
 */
using System;
using System.Data;

namespace Model.Tecdoc
{
    public class EquivalenciasArtigosResponse
    {
        #region Propriedades
        public string Referencia { get; set; }
        public int IdMarca { get; set; }
        public int IdArtigo { get; set; }
        public string ReferenciaEquivalente { get; set; }
        public string Designacao { get; set; }
        public int IdMarcaEquivalente { get; set; }
        public string MarcaEquivalente { get; set; }
        public decimal Preco { get; set; }
        /// <summary>
        /// StockTotal and StockArmazem are read from separate columns, and neither is derived from
        /// the other here.
        /// </summary>
        public decimal StockTotal { get; set; }
        public decimal StockArmazem { get; set; }
        #endregion

        #region Construtores
        public EquivalenciasArtigosResponse(DataRow linha)
        {
            Referencia = linha["Referencia"].ToString();
            // The DBNull check precedes int.Parse because a null's empty text would throw
            // FormatException, so null ids read as 0.
            IdMarca = linha["IdMarca"] == DBNull.Value ? 0 : int.Parse(linha["IdMarca"].ToString());
            IdArtigo = linha["IdArtigo"] == DBNull.Value ? 0 : int.Parse(linha["IdArtigo"].ToString());
            ReferenciaEquivalente = linha["ReferenciaEquivalente"].ToString();
            Designacao = linha["Designacao"].ToString();
            IdMarcaEquivalente = linha["IdMarcaEquivalente"] == DBNull.Value ? 0 : int.Parse(linha["IdMarcaEquivalente"].ToString());
            MarcaEquivalente = linha["MarcaEquivalente"].ToString();
            Preco = linha["Preco"] == DBNull.Value ? 0 : decimal.Parse(linha["Preco"].ToString());
            StockTotal = linha["StockTotal"] == DBNull.Value ? 0 : decimal.Parse(linha["StockTotal"].ToString());
            StockArmazem = linha["StockArmazem"] == DBNull.Value ? 0 : decimal.Parse(linha["StockArmazem"].ToString());
        }
        #endregion
    }
}
