/*
 * Holds one article row with family codes, two references, a title and a longer description,
 * price, stock and an integer weight. Numeric columns are guarded against DBNull and default to 0,
 * while text columns pass through ToString.
 */
using System;
using System.Data;

namespace Model.Sucata
{
    public class ArtigosMilAnunciosModel
    {
        #region Propriedades
        public int inNumero { get; set; }
        public int inFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public string Referencia { get; set; }
        public string ReferenciaSegunda { get; set; }
        public string Designacao { get; set; }
        public string Descricao { get; set; }
        public decimal Preco { get; set; }
        public decimal Stock { get; set; }
        public int Peso { get; set; }
        #endregion

        #region Construtores
        public ArtigosMilAnunciosModel(DataRow linha)
        {
            // Each id is 0 when null, so 0 also serves as the value of a missing family or
            // subfamily.
            inNumero = linha["inNumero"] == DBNull.Value ? 0 : int.Parse(linha["inNumero"].ToString());
            inFamilia = linha["inFamilia"] == DBNull.Value ? 0 : int.Parse(linha["inFamilia"].ToString());
            inSubFamilia = linha["inSubFamilia"] == DBNull.Value ? 0 : int.Parse(linha["inSubFamilia"].ToString());
            Referencia = linha["Referencia"].ToString();
            ReferenciaSegunda = linha["ReferenciaSegunda"].ToString();
            Designacao = linha["Designacao"].ToString();
            Descricao = linha["Descricao"].ToString();
            Preco = linha["Preco"] == DBNull.Value ? 0 : decimal.Parse(linha["Preco"].ToString());
            Stock = linha["Stock"] == DBNull.Value ? 0 : decimal.Parse(linha["Stock"].ToString());
            // Peso is parsed as int, so a weight stored with decimals, such as 1.5, throws
            // FormatException rather than being rounded.
            Peso = linha["Peso"] == DBNull.Value ? 0 : int.Parse(linha["Peso"].ToString());
        }
        #endregion
    }
}
