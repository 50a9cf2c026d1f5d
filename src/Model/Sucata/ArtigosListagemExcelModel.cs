/*
 * Flattens one article row for a spreadsheet-style listing: number, code, references, family
 * names, stock, price, twenty generic text fields and a location. The DataRow constructor is the
 * only way to build it. Numeric columns fall back to zero when DBNull, and every text column is
 * taken through ToString. Column names match property names one to one, so the query must select
 * every one of them or the indexer throws ArgumentException.
 */
using System;
using System.Data;

namespace Model.Sucata
{
    public class ArtigosListagemExcelModel
    {
        #region Propriedades
        public int Numero { get; set; }
        public string Codigo { get; set; }
        public string Referencia { get; set; }
        public string Designacao { get; set; }
        public string Familia { get; set; }
        public string SubFamilia { get; set; }
        public decimal Stock { get; set; }
        public decimal Preco { get; set; }
        /// <summary>
        /// Campo1 to Campo20 are untyped text slots copied verbatim; the code gives them no
        /// meaning, so their content depends entirely on the column each one is read from.
        /// </summary>
        public string Campo1 { get; set; }
        public string Campo2 { get; set; }
        public string Campo3 { get; set; }
        public string Campo4 { get; set; }
        public string Campo5 { get; set; }
        public string Campo6 { get; set; }
        public string Campo7 { get; set; }
        public string Campo8 { get; set; }
        public string Campo9 { get; set; }
        public string Campo10 { get; set; }
        public string Campo11 { get; set; }
        public string Campo12 { get; set; }
        public string Campo13 { get; set; }
        public string Campo14 { get; set; }
        public string Campo15 { get; set; }
        public string Campo16 { get; set; }
        public string Campo17 { get; set; }
        public string Campo18 { get; set; }
        public string Campo19 { get; set; }
        public string Campo20 { get; set; }
        public string Localizacao { get; set; }
        #endregion

        #region Construtores
        public ArtigosListagemExcelModel(DataRow linha)
        {
            // The DBNull test runs before parsing because a null's text is empty and int.Parse
            // would throw FormatException; a null number therefore reads as 0, indistinguishable
            // from a stored 0.
            Numero = linha["Numero"] == DBNull.Value ? 0 : int.Parse(linha["Numero"].ToString());
            Codigo = linha["Codigo"].ToString();
            Referencia = linha["Referencia"].ToString();
            Designacao = linha["Designacao"].ToString();
            Familia = linha["Familia"].ToString();
            SubFamilia = linha["SubFamilia"].ToString();
            // Stock and price keep decimal precision, so a stored 12.50 becomes 12.50m;
            // decimal.Parse follows the current culture, as does the ToString it reads.
            Stock = linha["Stock"] == DBNull.Value ? 0 : decimal.Parse(linha["Stock"].ToString());
            Preco = linha["Preco"] == DBNull.Value ? 0 : decimal.Parse(linha["Preco"].ToString());
            // Text columns need no DBNull test, since ToString on a null column yields an empty
            // string.
            Campo1 = linha["Campo1"].ToString();
            Campo2 = linha["Campo2"].ToString();
            Campo3 = linha["Campo3"].ToString();
            Campo4 = linha["Campo4"].ToString();
            Campo5 = linha["Campo5"].ToString();
            Campo6 = linha["Campo6"].ToString();
            Campo7 = linha["Campo7"].ToString();
            Campo8 = linha["Campo8"].ToString();
            Campo9 = linha["Campo9"].ToString();
            Campo10 = linha["Campo10"].ToString();
            Campo11 = linha["Campo11"].ToString();
            Campo12 = linha["Campo12"].ToString();
            Campo13 = linha["Campo13"].ToString();
            Campo14 = linha["Campo14"].ToString();
            Campo15 = linha["Campo15"].ToString();
            Campo16 = linha["Campo16"].ToString();
            Campo17 = linha["Campo17"].ToString();
            Campo18 = linha["Campo18"].ToString();
            Campo19 = linha["Campo19"].ToString();
            Campo20 = linha["Campo20"].ToString();
            Localizacao = linha["Localizacao"].ToString();
        }
        #endregion
    }
}
