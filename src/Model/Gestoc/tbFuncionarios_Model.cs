/*
 * Holds one record with byCodigo as its code: name, address, phone and email text, and the branch,
 * type, group, service, locality, postal and currency codes. It also holds two amounts, a birth
 * date, barcode and account text, loVendedor and loInactivo flags, an inNumeroDiasFerias count and
 * a Total. It is built either with defaults or from a DataRow. Null columns in the row map to
 * exactly the defaults the parameterless constructor sets.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbFuncionarios_Model
    {
        #region Propriedades
        public string teNome { get; set; }
        public string teMorada { get; set; }
        public string teTelefone { get; set; }
        public bool loVendedor { get; set; }
        public decimal moSalEncontro { get; set; }
        public int inLocalidade { get; set; }
        public int inCodigo_Postal { get; set; }
        public DateTime dhData_Nascimento { get; set; }
        public int inServico { get; set; }
        public int byFilial { get; set; }
        public string teCodigo_Barras { get; set; }
        public string teConta { get; set; }
        public int inTipo { get; set; }
        public bool loInactivo { get; set; }
        public int inMoeda { get; set; }
        public decimal moPreco_Custo { get; set; }
        public string teMail { get; set; }
        public int inGrupo { get; set; }
        public int inNumeroDiasFerias { get; set; }
        public int byCodigo { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Text starts empty, numbers at 0, flags at false and the birth date at 1900-01-01. These
        /// match what the DataRow constructor gives for null columns.
        /// </summary>
        public tbFuncionarios_Model()
        {
            teNome = "";
            teMorada = "";
            teTelefone = "";
            loVendedor = false;
            moSalEncontro = 0;
            inLocalidade = 0;
            inCodigo_Postal = 0;
            dhData_Nascimento = new DateTime(1900, 1, 1);
            inServico = 0;
            byFilial = 0;
            teCodigo_Barras = "";
            teConta = "";
            inTipo = 0;
            loInactivo = false;
            inMoeda = 0;
            moPreco_Custo = 0;
            teMail = "";
            inGrupo = 0;
            inNumeroDiasFerias = 0;
            byCodigo = 0;
            Total = 0;
        }

        /// <summary>
        /// Reads twenty-one columns by name, Total included. If any column is missing from the
        /// row's table, the indexer throws ArgumentException and no object is returned.
        /// </summary>
        public tbFuncionarios_Model(DataRow linha)
        {
            // ToString turns a null text column into empty text, so the string properties are
            // never null.
            teNome = linha["teNome"].ToString();
            teMorada = linha["teMorada"].ToString();
            teTelefone = linha["teTelefone"].ToString();
            // Convert.ToBoolean accepts a bool or bit column, or a number where any nonzero value
            // is true. A null becomes false.
            loVendedor = linha["loVendedor"] == DBNull.Value ? false : Convert.ToBoolean(linha["loVendedor"]);
            moSalEncontro = linha["moSalEncontro"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moSalEncontro"]);
            inLocalidade = linha["inLocalidade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLocalidade"]);
            inCodigo_Postal = linha["inCodigo_Postal"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo_Postal"]);
            // A null birth date becomes 1900-01-01, the same default the parameterless constructor
            // uses.
            dhData_Nascimento = linha["dhData_Nascimento"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhData_Nascimento"]);
            inServico = linha["inServico"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inServico"]);
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            // teCodigo_Barras and teConta are copied as text. When the column stores text, leading
            // zeros are kept.
            teCodigo_Barras = linha["teCodigo_Barras"].ToString();
            teConta = linha["teConta"].ToString();
            inTipo = linha["inTipo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inTipo"]);
            loInactivo = linha["loInactivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInactivo"]);
            inMoeda = linha["inMoeda"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inMoeda"]);
            // Decimal amounts keep full precision, and a null becomes 0. Integer codes are rounded
            // half to even by Convert.ToInt32, and out-of-range values throw OverflowException.
            moPreco_Custo = linha["moPreco_Custo"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPreco_Custo"]);
            teMail = linha["teMail"].ToString();
            inGrupo = linha["inGrupo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inGrupo"]);
            // inNumeroDiasFerias comes only from this row. Nothing here links it to the per-year
            // counts held in tbFuncionarios_Dias_Ferias_Model.
            inNumeroDiasFerias = linha["inNumeroDiasFerias"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inNumeroDiasFerias"]);
            byCodigo = linha["byCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byCodigo"]);
            Total = linha["Total"] == DBNull.Value ? 0 : Convert.ToInt32(linha["Total"]);
        }
        #endregion
    }
}
