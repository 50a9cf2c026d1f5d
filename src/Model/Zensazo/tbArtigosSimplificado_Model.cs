/*
 * Reads a subset of columns from one DataRow into a flat object, testing each against DBNull.Value
 * and replacing it by 0, "" or false. The only constructor takes the row, so the row's table must
 * contain every column named here or the indexer throws ArgumentException. The mo columns and
 * TaxaIva become decimal and the nu columns become double, the same conversions tbArtigos_Model
 * uses for the matching names.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbArtigosSimplificado_Model
    {
        #region Propriedades
        public int inNumero { get; set; }
        public string teDesignacao { get; set; }
        public string teReferencia { get; set; }
        public int inFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public int inMarca { get; set; }
        /// <summary>
        /// Stored as int; Convert.ToInt32 widens a smaller integral column value, such as a byte 3,
        /// to 3 without loss, and throws OverflowException for a value outside the int range.
        /// </summary>
        public int byArmazem { get; set; }
        public decimal moPreco_Custo { get; set; }
        public decimal moPreco_Custo_Ultimo { get; set; }
        public decimal moPreco_Custo_Medio { get; set; }
        public decimal moPreco_Venda { get; set; }
        public decimal moPreco_Revenda { get; set; }
        /// <summary>
        /// Declared double, unlike the decimal prices above, so a value like 0.1 read from a
        /// decimal column becomes the nearest double.
        /// </summary>
        public double nuStock_Real { get; set; }
        public double nuStock_Minimo { get; set; }
        public double nuStock_Maximo { get; set; }
        public double nuStock_Encomenda { get; set; }
        public int inArtigo_Grupo { get; set; }
        /// <summary>
        /// Read from a column named TaxaIva, whereas tbArtigos_Model reads nmTaxaIva, so the row
        /// passed here must use this name.
        /// </summary>
        public decimal TaxaIva { get; set; }
        public decimal moPreco_Primeiro { get; set; }
        public decimal moPreco_Segundo { get; set; }
        public decimal moPreco_Terceiro { get; set; }
        public string teReferencia_Segunda { get; set; }
        public bool loStock { get; set; }
        public string teUnidade { get; set; }
        public string teMarca_Descricao { get; set; }
        public bool loEcoValor { get; set; }
        #endregion

        #region Construtores
        public tbArtigosSimplificado_Model(DataRow linha)
        {
            // A null inNumero becomes 0, so 0 cannot tell a null column apart from a stored zero.
            inNumero = linha["inNumero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumero"]);
            teDesignacao = linha["teDesignacao"] == DBNull.Value ? "" : linha["teDesignacao"].ToString();
            teReferencia = linha["teReferencia"] == DBNull.Value ? "" : linha["teReferencia"].ToString();
            inFamilia = linha["inFamilia"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFamilia"]);
            inSubFamilia = linha["inSubFamilia"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inSubFamilia"]);
            inMarca = linha["inMarca"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMarca"]);
            byArmazem = linha["byArmazem"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byArmazem"]);
            // Decimal conversion of an integer column keeps the value exact, so 12 becomes 12m;
            // text that does not parse throws FormatException.
            moPreco_Custo = linha["moPreco_Custo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Custo"]);
            moPreco_Custo_Ultimo = linha["moPreco_Custo_Ultimo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Custo_Ultimo"]);
            moPreco_Custo_Medio = linha["moPreco_Custo_Medio"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Custo_Medio"]);
            moPreco_Venda = linha["moPreco_Venda"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Venda"]);
            moPreco_Revenda = linha["moPreco_Revenda"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Revenda"]);
            nuStock_Real = linha["nuStock_Real"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Real"]);
            nuStock_Minimo = linha["nuStock_Minimo"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Minimo"]);
            nuStock_Maximo = linha["nuStock_Maximo"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Maximo"]);
            nuStock_Encomenda = linha["nuStock_Encomenda"] == DBNull.Value ? 0 : Convert.ToDouble(linha["nuStock_Encomenda"]);
            inArtigo_Grupo = linha["inArtigo_Grupo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inArtigo_Grupo"]);
            TaxaIva = linha["TaxaIva"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["TaxaIva"]);
            moPreco_Primeiro = linha["moPreco_Primeiro"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Primeiro"]);
            moPreco_Segundo = linha["moPreco_Segundo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Segundo"]);
            moPreco_Terceiro = linha["moPreco_Terceiro"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Terceiro"]);
            teReferencia_Segunda = linha["teReferencia_Segunda"] == DBNull.Value ? "" : linha["teReferencia_Segunda"].ToString();
            // A null flag reads as false, the same as a stored false, and any nonzero number reads
            // as true.
            loStock = linha["loStock"] == DBNull.Value ? false : Convert.ToBoolean(linha["loStock"]);
            teUnidade = linha["teUnidade"] == DBNull.Value ? "" : linha["teUnidade"].ToString();
            teMarca_Descricao = linha["teMarca_Descricao"] == DBNull.Value ? "" : linha["teMarca_Descricao"].ToString();
            // This is the last column read; since every line indexes the row by name, column order
            // in the source table does not matter.
            loEcoValor = linha["loEcoValor"] == DBNull.Value ? false : Convert.ToBoolean(linha["loEcoValor"]);
        }
        #endregion
    }
}
