/*
 * Reads, inserts and deletes rows of tbConMovimentos through a Connection opened for the database
 * name passed to the constructor. Reads start from a SQL file whose literal placeholder tokens are
 * swapped for optional AND filters or removed, and each returned row is mapped into a model.
 * Inserts bind every model property to a named parameter, and deletes remove rows by movement type
 * and number. The write methods catch database exceptions and report them through a bool result
 * plus an out message. Read errors, including a missing SQL file, propagate to the caller.
 */
using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbConMovimentos_Dal
    {
        /// <summary>
        /// Created once per instance and shared by every query this class runs, so all calls on one
        /// object go to the same database.
        /// </summary>
        private Connection coneccao;
        public tbConMovimentos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Loads the SQL file at the given path as a single string. The using block releases the
        /// file even when reading throws.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder resposta = new StringBuilder();
            using (System.IO.StreamReader file = new System.IO.StreamReader(ficheiro))
            {
                resposta.Append(file.ReadToEnd());
                file.Close();
                return resposta.ToString();
            }
        }

        public List<tbConMovimentos_Model> DevolveRegistos(string teMovTipo, int inMovNumero, int inDocNumero, string teDocTipo, string ficheiro)
        {
            string componenteDaQuery = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            // The file is reread from disk on every call, so edits to it take effect on the next
            // query.
            string query = QueryPrincipal(ficheiro);

            // Replace swaps every occurrence of the token. The inserted clause still contains the
            // same name, which is then bound as a real parameter. The clause begins with AND, so
            // it extends whatever condition precedes the token in the file.
            if (!string.IsNullOrEmpty(teMovTipo))
            {
                componenteDaQuery = "   AND tbConMovimentos.teMovTipo = @teMovTipo ";
                query = query.Replace("@teMovTipo", componenteDaQuery);
                // The parameter is added only on this branch, so the list holds exactly the
                // filters that were switched on.
                parametros.Add(new ParametrosSql("@teMovTipo", teMovTipo));
            }
            else
            {
                // Removing the token keeps it out of the final SQL, where it would otherwise
                // remain as a parameter name with no value supplied.
                query = query.Replace("@teMovTipo", "");
            }
            // Example: teMovTipo empty, inMovNumero 15, inDocNumero 0 and teDocTipo empty give one
            // clause, AND tbConMovimentos.inMovNumero = @inMovNumero, with a single parameter of
            // 15. The other three tokens are deleted.
            if (inMovNumero > 0)
            {
                componenteDaQuery = "   AND tbConMovimentos.inMovNumero = @inMovNumero ";
                query = query.Replace("@inMovNumero", componenteDaQuery);
                parametros.Add(new ParametrosSql("@inMovNumero", inMovNumero));
            }
            else
            {
                query = query.Replace("@inMovNumero", "");
            }

            // No token name is a prefix of another, and the inserted clauses contain only their
            // own token. Replacing one token therefore never alters a different one, whatever the
            // order of these four steps.
            if (inDocNumero > 0)
            {
                componenteDaQuery = "   AND tbConMovimentos.inDocNumero = @inDocNumero ";
                query = query.Replace("@inDocNumero", componenteDaQuery);
                parametros.Add(new ParametrosSql("@inDocNumero", inDocNumero));
            }
            else
            {
                query = query.Replace("@inDocNumero", "");
            }

            // String filters are tested with IsNullOrEmpty, so null and an empty string both mean
            // no filter. Whitespace such as a single space still filters.
            if (!string.IsNullOrEmpty(teDocTipo))
            {
                componenteDaQuery = "   AND tbConMovimentos.teDocTipo = @teDocTipo ";
                query = query.Replace("@teDocTipo", componenteDaQuery);
                parametros.Add(new ParametrosSql("@teDocTipo", teDocTipo));
            }
            else
            {
                query = query.Replace("@teDocTipo", "");
            }

            // Only the first table of the result is used. Each of its rows is passed to the model
            // constructor, and an empty table yields an empty list.
            return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela =>
            {
                // Column reading is left to the model constructor, so the file's SELECT list must
                // supply the columns that constructor reads.
                return new tbConMovimentos_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Inserts one row built from every mapped property of the model. saiMensagem is "OK" on
        /// success, or "Erro - " followed by the exception text when SetExecuta throws, in which
        /// case false is returned.
        /// </summary>
        public bool AdicionaRegisto(tbConMovimentos_Model model, out string saiMensagem)
        {
            // The column list and the VALUES list pair up by position. A new column must be added
            // at the same place in both, together with a parameter of the matching name below.
            StringBuilder Query = new StringBuilder();
            Query.Append(" INSERT INTO tbConMovimentos");
            Query.Append(" (");
            Query.Append("          teMovTipo");
            Query.Append("          ,inMovNumero");
            // The embedded spaces and tabs only pad the SQL text; the statement's meaning depends
            // on the commas and names alone.
            Query.Append(" \t\t    ,teMovNumExterno");
            Query.Append(" \t\t    ,teDescricao");
            Query.Append(" \t\t    ,teConta");
            Query.Append(" \t\t    ,teConDescricao");
            Query.Append(" \t\t    ,bySeccao");
            Query.Append(" \t\t    ,teSecDescricao");
            Query.Append(" \t\t    ,byRubrica");
            Query.Append(" \t\t    ,teRubDescricao");
            Query.Append(" \t\t    ,byGrupo");
            Query.Append(" \t\t    ,teGruDescricao");
            Query.Append(" \t\t    ,teEntTipo");
            Query.Append(" \t\t    ,inEntNumero");
            Query.Append(" \t\t    ,teEntNome");
            Query.Append(" \t\t    ,teComplementares");
            Query.Append(" \t\t    ,moDebito");
            Query.Append(" \t\t    ,moCredito");
            Query.Append(" \t\t    ,moSaldo");
            Query.Append(" \t\t    ,moNumerario");
            Query.Append(" \t\t    ,loEfectivo");
            Query.Append(" \t\t    ,dhDatEfectivacao");
            Query.Append(" \t\t    ,inAleDias");
            Query.Append(" \t\t    ,loReconciliado");
            Query.Append(" \t\t    ,inDocReconciliacao");
            Query.Append(" \t\t    ,loDebitar");
            Query.Append(" \t\t    ,loCaixa");
            Query.Append(" \t\t    ,loBancos");
            Query.Append(" \t\t    ,loTransferencia");
            Query.Append(" \t\t    ,loTransferido");
            Query.Append(" \t\t    ,loPagamento");
            Query.Append(" \t\t    ,loDocumentado");
            Query.Append(" \t\t    ,loDevolvido");
            Query.Append(" \t\t    ,dhData");
            Query.Append(" \t\t    ,dhHora");
            Query.Append(" \t\t    ,dhDatDocumento");
            Query.Append(" \t\t    ,dhDatMovimento");
            Query.Append(" \t\t    ,dhDatValor");
            Query.Append(" \t\t    ,teCabTipo");
            Query.Append(" \t\t    ,inCabNumero");
            Query.Append(" \t\t    ,teDocTipo");
            Query.Append(" \t\t    ,inDocNumero");
            Query.Append(" \t\t    ,teDevTipo");
            Query.Append(" \t\t    ,inDevNumero");
            Query.Append(" \t\t    ,byOperador");
            Query.Append(" \t\t    ,byPerfil");
            Query.Append(" \t\t    ,loLetra");
            Query.Append(" \t\t    ,teLetTipo");
            Query.Append(" \t\t    ,inLetNumero");
            Query.Append(" \t\t    ,inViatura");
            Query.Append(" \t\t    ,byFuncionario");
            Query.Append(" \t\t    ,inCatDias");
            Query.Append(" \t\t    ,teCCTipo");
            Query.Append(" \t\t    ,inCCNumero");
            Query.Append(" \t\t    ,byFilial");
            Query.Append(" \t\t    ,inDocDocumentacao");
            Query.Append(" \t\t    ,dhData_Execucao");
            Query.Append(" \t\t    ,teTransferencia_Tipo");
            Query.Append(" \t\t    ,inTransferencia_Numero");
            Query.Append(" \t\t    ,inExportacao");
            Query.Append(" \t\t    ,loInapto");
            Query.Append(" \t\t    ,inMoeda");
            Query.Append(" \t\t    ,nuCambio");
            Query.Append(" \t\t    ,nuCambio_Actual");
            Query.Append(" )");
            Query.Append(" VALUES");
            Query.Append(" (");
            // Every value is a named placeholder, so no model value is concatenated into the SQL
            // text.
            Query.Append("          @teMovTipo");
            Query.Append("          ,@inMovNumero");
            Query.Append(" \t\t    ,@teMovNumExterno");
            Query.Append(" \t\t    ,@teDescricao");
            Query.Append(" \t\t    ,@teConta");
            Query.Append(" \t\t    ,@teConDescricao");
            Query.Append(" \t\t    ,@bySeccao");
            Query.Append(" \t\t    ,@teSecDescricao");
            Query.Append(" \t\t    ,@byRubrica");
            Query.Append(" \t\t    ,@teRubDescricao");
            Query.Append(" \t\t    ,@byGrupo");
            Query.Append(" \t\t    ,@teGruDescricao");
            Query.Append(" \t\t    ,@teEntTipo");
            Query.Append(" \t\t    ,@inEntNumero");
            Query.Append(" \t\t    ,@teEntNome");
            Query.Append(" \t\t    ,@teComplementares");
            Query.Append(" \t\t    ,@moDebito");
            Query.Append(" \t\t    ,@moCredito");
            Query.Append(" \t\t    ,@moSaldo");
            Query.Append(" \t\t    ,@moNumerario");
            Query.Append(" \t\t    ,@loEfectivo");
            Query.Append(" \t\t    ,@dhDatEfectivacao");
            Query.Append(" \t\t    ,@inAleDias");
            Query.Append(" \t\t    ,@loReconciliado");
            Query.Append(" \t\t    ,@inDocReconciliacao");
            Query.Append(" \t\t    ,@loDebitar");
            Query.Append(" \t\t    ,@loCaixa");
            Query.Append(" \t\t    ,@loBancos");
            Query.Append(" \t\t    ,@loTransferencia");
            Query.Append(" \t\t    ,@loTransferido");
            Query.Append(" \t\t    ,@loPagamento");
            Query.Append(" \t\t    ,@loDocumentado");
            Query.Append(" \t\t    ,@loDevolvido");
            Query.Append(" \t\t    ,@dhData");
            Query.Append(" \t\t    ,@dhHora");
            Query.Append(" \t\t    ,@dhDatDocumento");
            Query.Append(" \t\t    ,@dhDatMovimento");
            Query.Append(" \t\t    ,@dhDatValor");
            Query.Append(" \t\t    ,@teCabTipo");
            Query.Append(" \t\t    ,@inCabNumero");
            Query.Append(" \t\t    ,@teDocTipo");
            Query.Append(" \t\t    ,@inDocNumero");
            Query.Append(" \t\t    ,@teDevTipo");
            Query.Append(" \t\t    ,@inDevNumero");
            Query.Append(" \t\t    ,@byOperador");
            Query.Append(" \t\t    ,@byPerfil");
            Query.Append(" \t\t    ,@loLetra");
            Query.Append(" \t\t    ,@teLetTipo");
            Query.Append(" \t\t    ,@inLetNumero");
            Query.Append(" \t\t    ,@inViatura");
            Query.Append(" \t\t    ,@byFuncionario");
            Query.Append(" \t\t    ,@inCatDias");
            Query.Append(" \t\t    ,@teCCTipo");
            Query.Append(" \t\t    ,@inCCNumero");
            Query.Append(" \t\t    ,@byFilial");
            Query.Append(" \t\t    ,@inDocDocumentacao");
            Query.Append(" \t\t    ,@dhData_Execucao");
            Query.Append(" \t\t    ,@teTransferencia_Tipo");
            Query.Append(" \t\t    ,@inTransferencia_Numero");
            Query.Append(" \t\t    ,@inExportacao");
            Query.Append(" \t\t    ,@loInapto");
            Query.Append(" \t\t    ,@inMoeda");
            Query.Append(" \t\t    ,@nuCambio");
            Query.Append(" \t\t    ,@nuCambio_Actual");
            Query.Append(" )");

            // There is one parameter per placeholder, 64 in all, and each name must match its
            // placeholder exactly.
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@teMovTipo", model.teMovTipo));
            parametros.Add(new ParametrosSql("@inMovNumero", model.inMovNumero));
            parametros.Add(new ParametrosSql("@teMovNumExterno", model.teMovNumExterno));
            parametros.Add(new ParametrosSql("@teDescricao", model.teDescricao));
            parametros.Add(new ParametrosSql("@teConta", model.teConta));
            parametros.Add(new ParametrosSql("@teConDescricao", model.teConDescricao));
            parametros.Add(new ParametrosSql("@bySeccao", model.bySeccao));
            parametros.Add(new ParametrosSql("@teSecDescricao", model.teSecDescricao));
            parametros.Add(new ParametrosSql("@byRubrica", model.byRubrica));
            parametros.Add(new ParametrosSql("@teRubDescricao", model.teRubDescricao));
            parametros.Add(new ParametrosSql("@byGrupo", model.byGrupo));
            parametros.Add(new ParametrosSql("@teGruDescricao", model.teGruDescricao));
            parametros.Add(new ParametrosSql("@teEntTipo", model.teEntTipo));
            parametros.Add(new ParametrosSql("@inEntNumero", model.inEntNumero));
            parametros.Add(new ParametrosSql("@teEntNome", model.teEntNome));
            parametros.Add(new ParametrosSql("@teComplementares", model.teComplementares));
            parametros.Add(new ParametrosSql("@moDebito", model.moDebito));
            parametros.Add(new ParametrosSql("@moCredito", model.moCredito));
            parametros.Add(new ParametrosSql("@moSaldo", model.moSaldo));
            parametros.Add(new ParametrosSql("@moNumerario", model.moNumerario));
            parametros.Add(new ParametrosSql("@loEfectivo", model.loEfectivo));
            parametros.Add(new ParametrosSql("@dhDatEfectivacao", model.dhDatEfectivacao));
            parametros.Add(new ParametrosSql("@inAleDias", model.inAleDias));
            parametros.Add(new ParametrosSql("@loReconciliado", model.loReconciliado));
            parametros.Add(new ParametrosSql("@inDocReconciliacao", model.inDocReconciliacao));
            parametros.Add(new ParametrosSql("@loDebitar", model.loDebitar));
            parametros.Add(new ParametrosSql("@loCaixa", model.loCaixa));
            parametros.Add(new ParametrosSql("@loBancos", model.loBancos));
            parametros.Add(new ParametrosSql("@loTransferencia", model.loTransferencia));
            parametros.Add(new ParametrosSql("@loTransferido", model.loTransferido));
            parametros.Add(new ParametrosSql("@loPagamento", model.loPagamento));
            parametros.Add(new ParametrosSql("@loDocumentado", model.loDocumentado));
            parametros.Add(new ParametrosSql("@loDevolvido", model.loDevolvido));
            parametros.Add(new ParametrosSql("@dhData", model.dhData));
            parametros.Add(new ParametrosSql("@dhHora", model.dhHora));
            parametros.Add(new ParametrosSql("@dhDatDocumento", model.dhDatDocumento));
            parametros.Add(new ParametrosSql("@dhDatMovimento", model.dhDatMovimento));
            parametros.Add(new ParametrosSql("@dhDatValor", model.dhDatValor));
            parametros.Add(new ParametrosSql("@teCabTipo", model.teCabTipo));
            parametros.Add(new ParametrosSql("@inCabNumero", model.inCabNumero));
            parametros.Add(new ParametrosSql("@teDocTipo", model.teDocTipo));
            parametros.Add(new ParametrosSql("@inDocNumero", model.inDocNumero));
            parametros.Add(new ParametrosSql("@teDevTipo", model.teDevTipo));
            parametros.Add(new ParametrosSql("@inDevNumero", model.inDevNumero));
            parametros.Add(new ParametrosSql("@byOperador", model.byOperador));
            parametros.Add(new ParametrosSql("@byPerfil", model.byPerfil));
            parametros.Add(new ParametrosSql("@loLetra", model.loLetra));
            parametros.Add(new ParametrosSql("@teLetTipo", model.teLetTipo));
            parametros.Add(new ParametrosSql("@inLetNumero", model.inLetNumero));
            parametros.Add(new ParametrosSql("@inViatura", model.inViatura));
            parametros.Add(new ParametrosSql("@byFuncionario", model.byFuncionario));
            parametros.Add(new ParametrosSql("@inCatDias", model.inCatDias));
            parametros.Add(new ParametrosSql("@teCCTipo", model.teCCTipo));
            parametros.Add(new ParametrosSql("@inCCNumero", model.inCCNumero));
            parametros.Add(new ParametrosSql("@byFilial", model.byFilial));
            parametros.Add(new ParametrosSql("@inDocDocumentacao", model.inDocDocumentacao));
            parametros.Add(new ParametrosSql("@dhData_Execucao", model.dhData_Execucao));
            parametros.Add(new ParametrosSql("@teTransferencia_Tipo", model.teTransferencia_Tipo));
            parametros.Add(new ParametrosSql("@inTransferencia_Numero", model.inTransferencia_Numero));
            parametros.Add(new ParametrosSql("@inExportacao", model.inExportacao));
            parametros.Add(new ParametrosSql("@loInapto", model.loInapto));
            parametros.Add(new ParametrosSql("@inMoeda", model.inMoeda));
            parametros.Add(new ParametrosSql("@nuCambio", model.nuCambio));
            parametros.Add(new ParametrosSql("@nuCambio_Actual", model.nuCambio_Actual));
            // The try covers only the database call, so a failure there is reported through the
            // return value rather than thrown.
            try
            {
                // The result of SetExecuta is not inspected, so success means only that no
                // exception was raised, not that a row count was confirmed.
                coneccao.SetExecuta(Query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Removes every row whose teMovTipo and inMovNumero both match the model. Other properties
        /// are ignored, so all rows sharing that pair are deleted together.
        /// </summary>
        public bool ApagaRegisto(tbConMovimentos_Model modelo, out string saiMensagem)
        {
            StringBuilder Query = new StringBuilder();
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            Query.Append("DELETE FROM tbConMovimentos WHERE teMovTipo = @teMovTipo and inMovNumero = @inMovNumero");

            // Only the two key values are bound, matching the two placeholders in the DELETE
            // statement.
            parametros.Add(new ParametrosSql("@teMovTipo", modelo.teMovTipo.ToString()));
            parametros.Add(new ParametrosSql("@inMovNumero", modelo.inMovNumero));

            try
            {
                coneccao.SetExecuta(Query.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                // Here the message is the bare exception text, with no "Erro - " prefix.
                saiMensagem = e.Message;
                return false;
            }
        }

    }
}
