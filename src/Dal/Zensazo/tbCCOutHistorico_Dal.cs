/*
 * Data access for the tbCCOutHistorico table: one insert, a filtered and optionally paged read,
 * and a lookup of the next inOrdem value. Every method goes through the single Connection created
 * in the constructor. The read takes its SELECT text from an SQL file and swaps named tokens in
 * that text for optional filter clauses, building a matching COUNT query on the side for paging.
 * Inserts report failure through a flag and message rather than an exception, while the read and
 * the inOrdem lookup let errors from Connection propagate to the caller.
 */
#region USING
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Model.Gestoc;
using System.Linq;
#endregion

namespace Dal.Zensazo
{
    /// <summary>
    /// Each instance is bound to one database, chosen by the name passed to the constructor.
    /// </summary>
    public class tbCCOutHistorico_Dal
    {
        /// <summary>
        /// Set once in the constructor and shared by AdicionaRegisto, DevolveRegistos and
        /// GetMaxInCodigo, so all of them run against the same database.
        /// </summary>
        private Connection coneccao;
        #region CONSTRUTOR
        /// <summary>
        /// construtor
        /// </summary>
        /// <param name="bd">base de dados</param>
        public tbCCOutHistorico_Dal(string bd)
        { coneccao = new Connection(bd); }
        #endregion

        #region FUNÇÕES
        /// <summary>
        /// Returns the whole text of the given file unchanged; DevolveRegistos uses it as a
        /// template that must contain the filter tokens it replaces.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sSql = new StringBuilder();
            // The path is opened as given, so a relative path resolves against the process working
            // directory.
            StreamReader navSql = new StreamReader(ficheiro);
            //Inicializa o StringBuilder com o codigo Sql do ficheiro passado como parametro
            sSql.Append(navSql.ReadToEnd());
            //Fecha ficheiro
            navSql.Close();
            return sSql.ToString();
        }
        #endregion

        /// <summary>
        /// Inserts one row built from every model field and returns true with "OK", or false with
        /// "Erro - " plus the exception message; no exception leaves this method.
        /// </summary>
        public bool AdicionaRegisto(tbCCOutHistorico_Model model, out string saiMensagem)
        {
            #region QUERY SQL
            // The column list and the VALUES list below are positional, so a column added to one
            // must be added at the same position in the other and given a parameter in the next
            // region.
            StringBuilder varSql = new StringBuilder();
            varSql.Append(" INSERT INTO tbCCOutHistorico");
            varSql.Append(" (");
            varSql.Append("          teDocTipo");
            varSql.Append("          ,inDocNumero");
            varSql.Append("          ,teDocNumExterno");
            varSql.Append("          ,dhDatEmissao");
            varSql.Append("          ,dhDatVencimento");
            varSql.Append("          ,byConPagamento");
            varSql.Append("          ,inOutro");
            varSql.Append("          ,teDescricao");
            varSql.Append("          ,byFuncionario");
            varSql.Append("          ,inViatura");
            varSql.Append("          ,byRubrica");
            varSql.Append("          ,meImprimir");
            varSql.Append("          ,moCredito");
            varSql.Append("          ,moDebito");
            varSql.Append("          ,moBruto");
            varSql.Append("          ,moLiquido");
            varSql.Append("          ,loDesLiquido");
            varSql.Append("          ,nuDesPercentagem");
            varSql.Append("          ,moDesValor");
            varSql.Append("          ,moTotal");
            varSql.Append("          ,moValPago");
            varSql.Append("          ,moValor_Letras");
            varSql.Append("          ,loLiquidacao");
            varSql.Append("          ,loLiquidado");
            varSql.Append("          ,inOrdem");
            varSql.Append("          ,loLetras");
            varSql.Append("          ,teLetTipo");
            varSql.Append("          ,inLetNumero");
            varSql.Append("          ,teLetConta");
            varSql.Append("          ,byLetSeccao");
            varSql.Append("          ,byOperador_Numero");
            varSql.Append("          ,teOperador_Chave");
            varSql.Append("          ,teOperador_Nome");
            varSql.Append("          ,teValor_Extenso");
            varSql.Append("          ,teComplementar_Tipo");
            varSql.Append("          ,inComplementar_Numero");
            varSql.Append("          ,teContrapartida_Tipo");
            varSql.Append("          ,inContrapartida_Numero");
            varSql.Append("          ,dhData_Liquidacao");
            varSql.Append("          ,inTesouraria_Numero");
            varSql.Append("          ,byFilial");
            varSql.Append("          ,dhData_Execucao");
            varSql.Append("          ,loMensagem_Imprime");
            varSql.Append("          ,teDocumento_Fornecedor");
            varSql.Append("          ,loPredatados");
            varSql.Append("          ,inExportacao");
            varSql.Append("          ,loInapto");
            varSql.Append("          ,byTipo");
            varSql.Append("          ,inMoeda");
            varSql.Append("          ,nuCambio");
            varSql.Append("          ,dhData_Transferencia");
            varSql.Append(" )");
            varSql.Append(" VALUES");
            varSql.Append(" (");
            varSql.Append("          @teDocTipo");
            varSql.Append("          ,@inDocNumero");
            varSql.Append("          ,@teDocNumExterno");
            varSql.Append("          ,@dhDatEmissao");
            varSql.Append("          ,@dhDatVencimento");
            varSql.Append("          ,@byConPagamento");
            varSql.Append("          ,@inOutro");
            varSql.Append("          ,@teDescricao");
            varSql.Append("          ,@byFuncionario");
            varSql.Append("          ,@inViatura");
            varSql.Append("          ,@byRubrica");
            varSql.Append("          ,@meImprimir");
            varSql.Append("          ,@moCredito");
            varSql.Append("          ,@moDebito");
            varSql.Append("          ,@moBruto");
            varSql.Append("          ,@moLiquido");
            varSql.Append("          ,@loDesLiquido");
            varSql.Append("          ,@nuDesPercentagem");
            varSql.Append("          ,@moDesValor");
            varSql.Append("          ,@moTotal");
            varSql.Append("          ,@moValPago");
            varSql.Append("          ,@moValor_Letras");
            varSql.Append("          ,@loLiquidacao");
            varSql.Append("          ,@loLiquidado");
            varSql.Append("          ,@inOrdem");
            varSql.Append("          ,@loLetras");
            varSql.Append("          ,@teLetTipo");
            varSql.Append("          ,@inLetNumero");
            varSql.Append("          ,@teLetConta");
            varSql.Append("          ,@byLetSeccao");
            varSql.Append("          ,@byOperador_Numero");
            varSql.Append("          ,@teOperador_Chave");
            varSql.Append("          ,@teOperador_Nome");
            varSql.Append("          ,@teValor_Extenso");
            varSql.Append("          ,@teComplementar_Tipo");
            varSql.Append("          ,@inComplementar_Numero");
            varSql.Append("          ,@teContrapartida_Tipo");
            varSql.Append("          ,@inContrapartida_Numero");
            varSql.Append("          ,@dhData_Liquidacao");
            varSql.Append("          ,@inTesouraria_Numero");
            varSql.Append("          ,@byFilial");
            varSql.Append("          ,@dhData_Execucao");
            varSql.Append("          ,@loMensagem_Imprime");
            varSql.Append("          ,@teDocumento_Fornecedor");
            varSql.Append("          ,@loPredatados");
            varSql.Append("          ,@inExportacao");
            varSql.Append("          ,@loInapto");
            varSql.Append("          ,@byTipo");
            varSql.Append("          ,@inMoeda");
            varSql.Append("          ,@nuCambio");
            varSql.Append("          ,@dhData_Transferencia");
            // The model's inOrdem is inserted as supplied; GetMaxInCodigo returns one above the
            // current maximum of that column.
            varSql.Append(" )");

            #endregion
            #region parametros
            // Each name here must match a placeholder in VALUES exactly; the values are sent as
            // parameters rather than pasted into the SQL text.
            List<Connection.ParametrosSql> _parametros = new List<Connection.ParametrosSql>();
            _parametros.Add(new Connection.ParametrosSql("@teDocTipo", model.teDocTipo));
            _parametros.Add(new Connection.ParametrosSql("@inDocNumero", model.inDocNumero));
            _parametros.Add(new Connection.ParametrosSql("@teDocNumExterno", model.teDocNumExterno));
            _parametros.Add(new Connection.ParametrosSql("@dhDatEmissao", model.dhDatEmissao));
            _parametros.Add(new Connection.ParametrosSql("@dhDatVencimento", model.dhDatVencimento));
            _parametros.Add(new Connection.ParametrosSql("@byConPagamento", model.byConPagamento));
            _parametros.Add(new Connection.ParametrosSql("@inOutro", model.inOutro));
            _parametros.Add(new Connection.ParametrosSql("@teDescricao", model.teDescricao));
            _parametros.Add(new Connection.ParametrosSql("@byFuncionario", model.byFuncionario));
            _parametros.Add(new Connection.ParametrosSql("@inViatura", model.inViatura));
            _parametros.Add(new Connection.ParametrosSql("@byRubrica", model.byRubrica));
            _parametros.Add(new Connection.ParametrosSql("@meImprimir", model.meImprimir));
            _parametros.Add(new Connection.ParametrosSql("@moCredito", model.moCredito));
            _parametros.Add(new Connection.ParametrosSql("@moDebito", model.moDebito));
            _parametros.Add(new Connection.ParametrosSql("@moBruto", model.moBruto));
            _parametros.Add(new Connection.ParametrosSql("@moLiquido", model.moLiquido));
            _parametros.Add(new Connection.ParametrosSql("@loDesLiquido", model.loDesLiquido));
            _parametros.Add(new Connection.ParametrosSql("@nuDesPercentagem", model.nuDesPercentagem));
            _parametros.Add(new Connection.ParametrosSql("@moDesValor", model.moDesValor));
            _parametros.Add(new Connection.ParametrosSql("@moTotal", model.moTotal));
            _parametros.Add(new Connection.ParametrosSql("@moValPago", model.moValPago));
            _parametros.Add(new Connection.ParametrosSql("@moValor_Letras", model.moValor_Letras));
            _parametros.Add(new Connection.ParametrosSql("@loLiquidacao", model.loLiquidacao));
            _parametros.Add(new Connection.ParametrosSql("@loLiquidado", model.loLiquidado));
            _parametros.Add(new Connection.ParametrosSql("@inOrdem", model.inOrdem));
            _parametros.Add(new Connection.ParametrosSql("@loLetras", model.loLetras));
            _parametros.Add(new Connection.ParametrosSql("@teLetTipo", model.teLetTipo));
            _parametros.Add(new Connection.ParametrosSql("@inLetNumero", model.inLetNumero));
            _parametros.Add(new Connection.ParametrosSql("@teLetConta", model.teLetConta));
            _parametros.Add(new Connection.ParametrosSql("@byLetSeccao", model.byLetSeccao));
            _parametros.Add(new Connection.ParametrosSql("@byOperador_Numero", model.byOperador_Numero));
            _parametros.Add(new Connection.ParametrosSql("@teOperador_Chave", model.teOperador_Chave));
            _parametros.Add(new Connection.ParametrosSql("@teOperador_Nome", model.teOperador_Nome));
            _parametros.Add(new Connection.ParametrosSql("@teValor_Extenso", model.teValor_Extenso));
            _parametros.Add(new Connection.ParametrosSql("@teComplementar_Tipo", model.teComplementar_Tipo));
            _parametros.Add(new Connection.ParametrosSql("@inComplementar_Numero", model.inComplementar_Numero));
            _parametros.Add(new Connection.ParametrosSql("@teContrapartida_Tipo", model.teContrapartida_Tipo));
            _parametros.Add(new Connection.ParametrosSql("@inContrapartida_Numero", model.inContrapartida_Numero));
            _parametros.Add(new Connection.ParametrosSql("@dhData_Liquidacao", model.dhData_Liquidacao));
            _parametros.Add(new Connection.ParametrosSql("@inTesouraria_Numero", model.inTesouraria_Numero));
            _parametros.Add(new Connection.ParametrosSql("@byFilial", model.byFilial));
            _parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", model.dhData_Execucao));
            _parametros.Add(new Connection.ParametrosSql("@loMensagem_Imprime", model.loMensagem_Imprime));
            _parametros.Add(new Connection.ParametrosSql("@teDocumento_Fornecedor", model.teDocumento_Fornecedor));
            _parametros.Add(new Connection.ParametrosSql("@loPredatados", model.loPredatados));
            _parametros.Add(new Connection.ParametrosSql("@inExportacao", model.inExportacao));
            _parametros.Add(new Connection.ParametrosSql("@loInapto", model.loInapto));
            _parametros.Add(new Connection.ParametrosSql("@byTipo", model.byTipo));
            _parametros.Add(new Connection.ParametrosSql("@inMoeda", model.inMoeda));
            _parametros.Add(new Connection.ParametrosSql("@nuCambio", model.nuCambio));
            _parametros.Add(new Connection.ParametrosSql("@dhData_Transferencia", model.dhData_Transferencia));
            #endregion

            #region Tratamento da chamada da função de execução sql
            try
            {
                // Any failure while running the insert, including a parameter the database
                // rejects, lands in the catch below.
                coneccao.SetExecuta(varSql.ToString(), _parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // The caller only sees the message text; the exception itself is discarded.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Loads the SQL template, fills in or strips each filter token, optionally appends
        /// ordering and OFFSET/FETCH paging, and maps every row of the first result table to a
        /// model. Zero or empty arguments mean no filter on that column.
        /// </summary>
        public List<tbCCOutHistorico_Model> DevolveRegistos(string teDocTipo, int inDocNumero, DateTime dataIni, DateTime dataFim, 
            int? pagina, int? nrRegistos, out int totalRegistos, int byFilial, int byOperador, string ficheiro)
        {
            #region variaveis
            // COUNT query used only when paging; it receives the same filter clauses as the
            // template so that totalRegistos matches the filtered rows. The teDocTipo!=''
            // condition leaves out rows whose teDocTipo is empty or NULL.
            string total = "SELECT COUNT(*) FROM tbCCOutHistorico WHERE teDocTipo!='' ";
            string varSql = "";
            List<Connection.ParametrosSql> _parametros = new List<Connection.ParametrosSql>();
            //Inicializa variavel com o codigo SQL
            string varFinal = QueryPrincipal(ficheiro);
            #endregion

            #region transforma as liguas do sql em objecto
            
            if (!string.IsNullOrEmpty(teDocTipo))
            {
                // The inserted clause reuses its own token name as the SQL parameter. This is
                // harmless because each token is replaced only once, and no later Replace looks
                // for a name that an earlier clause contains.
                varSql = @" AND tbCCOutHistorico.teDocTipo = @teDocTipo ";
                total += varSql;
                // Replace is case-sensitive, so the template must spell this token with a
                // lower-case "t" ("@teDoctipo"). The clause keeps "@teDocTipo" for the parameter,
                // so it is not matched again.
                varFinal = varFinal.Replace("@teDoctipo", varSql);
                _parametros.Add(new Connection.ParametrosSql("@teDocTipo", teDocTipo));
            }
            else
            {
                // With no filter the token is removed, which leaves the template's own surrounding
                // SQL untouched.
                varFinal = varFinal.Replace("@teDoctipo", "");
            }
            if (inDocNumero > 0)
            {
                varSql = @" AND tbCCOutHistorico.inDocNumero = @inDocNumero ";
                total += varSql;
                varFinal = varFinal.Replace("@inDocNumero", varSql);
                _parametros.Add(new Connection.ParametrosSql("@inDocNumero", inDocNumero));
            }
            else
            {
                varFinal = varFinal.Replace("@inDocNumero", "");
            }
            // Filtering by date needs both bounds set; if only one date is given, neither
            // condition is applied. Both bounds are inclusive.
            if (dataIni != DateTime.MinValue && dataFim != DateTime.MinValue)
            {
                varSql = @" AND tbCCOutHistorico.dhDatEmissao >= @dataInicio";
                total += varSql;
                varFinal = varFinal.Replace("@dataInicio", varSql);
                _parametros.Add(new Connection.ParametrosSql("@dataInicio", dataIni));
                // A dhDatEmissao value with a time part later than dataFim's time is excluded, so
                // a dataFim at midnight drops rows from later that day.
                varSql = "   AND tbCCOutHistorico.dhDatEmissao <= @dataFim  ";
                total += varSql;
                varFinal = varFinal.Replace("@dataFim", varSql);
                _parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                varFinal = varFinal.Replace("@dataInicio", "");
                varFinal = varFinal.Replace("@dataFim", "");
            }
            if (byFilial > 0)
            {
                varSql = " AND tbCCOutHistorico.byFilial = @byFilial ";
                total += varSql;
                varFinal = varFinal.Replace("@byFilial", varSql);
                _parametros.Add(new Connection.ParametrosSql("@byFilial", byFilial));
            }
            else
            {
                varFinal = varFinal.Replace("@byFilial", "");
            }
            if (byOperador > 0)
            {
                // The filter is on byOperador_Numero, while the parameter and token are named
                // @byOperador.
                varSql = " AND tbCCOutHistorico.byOperador_Numero = @byOperador ";
                total += varSql;
                varFinal = varFinal.Replace("@byOperador", varSql);
                _parametros.Add(new Connection.ParametrosSql("@byOperador", byOperador));
            }
            else
            {
                varFinal = varFinal.Replace("@byOperador", "");
            }
            #endregion

            #region Verifica se veio paginacao
            // Both values are nullable, and a null compares as false, so paging applies only when
            // both are given and positive; otherwise the whole filtered result is returned.
            if (pagina > 0 && nrRegistos > 0)
            {
                // Converts the 1-based page number into a count of pages to skip. For example,
                // pagina 3 with nrRegistos 20 becomes 2, so OFFSET 2*20 = 40 rows and FETCH 20
                // returns rows 41 to 60.
                pagina = pagina - 1;

                // Appended to the end of the template, so the template must end where an ORDER BY
                // can follow and must not have its own. SQL Server requires an ORDER BY before
                // OFFSET/FETCH.
                varFinal += @" ORDER BY tbCCOutHistorico.dhDatEmissao ";

                // Rows with the same dhDatEmissao have no further ordering, so their order across
                // page boundaries is not fixed.
                varFinal += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";

                _parametros.Add(new Connection.ParametrosSql("@pagina", pagina));
                _parametros.Add(new Connection.ParametrosSql("@numeroRegistos", nrRegistos));
                // The count runs with the same parameter list as the main query, paging values
                // included. int.Parse throws if GetValor returns text that is not an integer.
                totalRegistos = int.Parse(coneccao.GetValor(total, _parametros));
            }
            else
            {
                // Without paging the total is set to 1, not to the number of rows returned.
                totalRegistos = 1;
            }
            #endregion

            // Only the first table of the result is read, and each DataRow is turned into a model
            // by the model's constructor.
            return coneccao.GetRegistos(varFinal, _parametros).Tables[0].AsEnumerable()
                .Select(
                    tabela => new tbCCOutHistorico_Model(tabela)
                    ).ToList();
        }

        /// <summary>
        /// Returns one above the highest inOrdem in the table. ISNULL turns the NULL from an empty
        /// table into 0, so the first value is 1; if the maximum is 41, the result is 42.
        /// </summary>
        public int GetMaxInCodigo()
        {
            #region QUERY SQL
            // No filter is applied, so the maximum is taken across every branch and document type
            // in the table.
            string SelSql = "SELECT ISNULL(MAX(inOrdem),0) from tbCCOutHistorico";
            #endregion
            return int.Parse(coneccao.GetValor(SelSql)) + 1;
        }
    }
}
