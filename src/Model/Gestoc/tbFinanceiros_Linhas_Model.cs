/*
 * Holds one financial line: a header reference (type, number, date), a document reference (type,
 * number, issue and due dates, payment condition), the entity involved, and descriptive text. It
 * also holds the moPagar and moReceber amounts with their _Iva_Valor and _Liquido counterparts and
 * an Iva rate, plus operator, branch, export and cost-centre codes and two flags. Both
 * constructors leave missing data as 0, false, empty text or 1900-01-01. Code that reads the
 * fields therefore sees the same defaults whichever constructor built the object.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbFinanceiros_Linhas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inLinha { get; set; }
        public string teCabecalho_Tipo { get; set; }
        public int inCabecalho_Numero { get; set; }
        public DateTime dhCabecalho_Data { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public DateTime dhDocumento_Emissao { get; set; }
        public DateTime dhDocumento_Vencimento { get; set; }
        public int byDocumento_Condicao_Pagamento { get; set; }
        public string teEntidade_Tipo { get; set; }
        public int inEntidade_Numero { get; set; }
        public string teEntidade_Nome { get; set; }
        public string teDescricao { get; set; }
        public int inRubrica { get; set; }
        public int inFuncionario_Numero { get; set; }
        public string teTelefone { get; set; }
        public string teViatura { get; set; }
        public decimal moPagar { get; set; }
        public decimal moReceber { get; set; }
        public decimal nuIva_Taxa { get; set; }
        public decimal moReceber_Iva_Valor { get; set; }
        public decimal moReceber_Liquido { get; set; }
        public decimal moPagar_Iva_Valor { get; set; }
        public decimal moPagar_Liquido { get; set; }
        public int byOperador { get; set; }
        public bool loContrapartida { get; set; }
        public bool loImpressao { get; set; }
        public int byFilial { get; set; }
        public int inExportacao { get; set; }
        public int inCentro_Custo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Every date starts at 1900-01-01 rather than DateTime.MinValue. This matches the value
        /// the DataRow constructor gives for a null date column.
        /// </summary>
        public tbFinanceiros_Linhas_Model()
        {
            inCodigo = 0;
            inLinha = 0;
            teCabecalho_Tipo = "";
            inCabecalho_Numero = 0;
            dhCabecalho_Data = new DateTime(1900, 1, 1);
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            dhDocumento_Emissao = new DateTime(1900, 1, 1);
            dhDocumento_Vencimento = new DateTime(1900, 1, 1);
            byDocumento_Condicao_Pagamento = 0;
            teEntidade_Tipo = "";
            inEntidade_Numero = 0;
            teEntidade_Nome = "";
            teDescricao = "";
            inRubrica = 0;
            inFuncionario_Numero = 0;
            teTelefone = "";
            teViatura = "";
            moPagar = 0;
            moReceber = 0;
            nuIva_Taxa = 0;
            moReceber_Iva_Valor = 0;
            moReceber_Liquido = 0;
            moPagar_Iva_Valor = 0;
            moPagar_Liquido = 0;
            byOperador = 0;
            loContrapartida = false;
            loImpressao = false;
            byFilial = 0;
            inExportacao = 0;
            inCentro_Custo = 0;
        }

        /// <summary>
        /// Reads thirty-one columns by name. Each one must exist in the row's table, or the indexer
        /// throws ArgumentException and no object is returned. Any query that feeds this
        /// constructor must therefore select every column, even those its caller ignores.
        /// </summary>
        public tbFinanceiros_Linhas_Model(DataRow linha)
        {
            inCodigo = linha["inCodigo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCodigo"]);
            inLinha = linha["inLinha"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inLinha"]);
            // Text columns go through ToString, which turns a database null into empty text. None
            // of the string properties is null after this constructor runs.
            teCabecalho_Tipo = linha["teCabecalho_Tipo"].ToString();
            inCabecalho_Numero = linha["inCabecalho_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCabecalho_Numero"]);
            // A null date becomes 1900-01-01, the same as the parameterless default. Comparing
            // against that value is how a reader can tell a missing date apart from a real one.
            dhCabecalho_Data = linha["dhCabecalho_Data"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhCabecalho_Data"]);
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = linha["inDocumento_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inDocumento_Numero"]);
            dhDocumento_Emissao = linha["dhDocumento_Emissao"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhDocumento_Emissao"]);
            dhDocumento_Vencimento = linha["dhDocumento_Vencimento"] == DBNull.Value ? new DateTime(1900, 1, 1) : Convert.ToDateTime(linha["dhDocumento_Vencimento"]);
            // Convert.ToInt32 throws OverflowException when the stored value lies outside the int
            // range. It rounds a fractional value half to even, so 3.5 gives 4 and 2.5 gives 2.
            byDocumento_Condicao_Pagamento = linha["byDocumento_Condicao_Pagamento"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byDocumento_Condicao_Pagamento"]);
            teEntidade_Tipo = linha["teEntidade_Tipo"].ToString();
            inEntidade_Numero = linha["inEntidade_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEntidade_Numero"]);
            teEntidade_Nome = linha["teEntidade_Nome"].ToString();
            teDescricao = linha["teDescricao"].ToString();
            inRubrica = linha["inRubrica"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inRubrica"]);
            inFuncionario_Numero = linha["inFuncionario_Numero"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inFuncionario_Numero"]);
            teTelefone = linha["teTelefone"].ToString();
            teViatura = linha["teViatura"].ToString();
            moPagar = linha["moPagar"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPagar"]);
            moReceber = linha["moReceber"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moReceber"]);
            // The Iva rate and the split amounts are copied as stored, and nothing here recomputes
            // them or checks them against moPagar and moReceber. For example, moReceber 123 with
            // rate 23, Iva value 23 and net 100 arrives unchanged, and so would figures that do
            // not add up.
            nuIva_Taxa = linha["nuIva_Taxa"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["nuIva_Taxa"]);
            moReceber_Iva_Valor = linha["moReceber_Iva_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moReceber_Iva_Valor"]);
            moReceber_Liquido = linha["moReceber_Liquido"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moReceber_Liquido"]);
            moPagar_Iva_Valor = linha["moPagar_Iva_Valor"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPagar_Iva_Valor"]);
            moPagar_Liquido = linha["moPagar_Liquido"] == DBNull.Value ? 0 : Convert.ToDecimal(linha["moPagar_Liquido"]);
            byOperador = linha["byOperador"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byOperador"]);
            // Convert.ToBoolean takes a bool or bit column, or a number where any nonzero value is
            // true. A null becomes false.
            loContrapartida = linha["loContrapartida"] == DBNull.Value ? false : Convert.ToBoolean(linha["loContrapartida"]);
            loImpressao = linha["loImpressao"] == DBNull.Value ? false : Convert.ToBoolean(linha["loImpressao"]);
            byFilial = linha["byFilial"] == DBNull.Value ? 0 : Convert.ToInt32(linha["byFilial"]);
            inExportacao = linha["inExportacao"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inExportacao"]);
            inCentro_Custo = linha["inCentro_Custo"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inCentro_Custo"]);
        }
        #endregion
    }
}
