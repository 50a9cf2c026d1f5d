/*
 * Reads and writes rows of the tbWebS_CatalogosArtigos table through one Connection built from the
 * bd string given to the constructor. The three DevolveRegisto overloads run the same SELECT,
 * left-joined to tbViaturas on teMatricula to add teQuilometros, and turn each DataRow of the
 * first result table into a tbWebS_CatalogosArtigos_Model. DevolveCampo1 and DevolveCampo2 return
 * sorted distinct values, the second limited to one teCampo1 value. The insert, update and delete
 * methods send parameterised SQL through SetExecuta and turn any exception from it into a false
 * result plus an "Erro - " message in saiMensagem.
 */
using static Dal.Connection;
using Model;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    /// <summary>
    /// Reads select and check existence by inArtigo, while update and delete target a single row by
    /// inCodigo, so one article can own several rows that are changed one at a time.
    /// </summary>
    public class tbWebS_CatalogosArtigos_Dal
    {
        /// <summary>
        /// Created once in the constructor and used by every method; nothing here reassigns it.
        /// </summary>
        Connection coneccao;

        /// <summary>
        /// The bd string is handed to Connection unchanged, so each instance works against whatever
        /// that string selects.
        /// </summary>
        public tbWebS_CatalogosArtigos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// devolve registo da BD
        /// </summary>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegisto(int id)
        {

			// The id is an int, so it is interpolated as plain digits. The LEFT JOIN keeps
			// catalogue rows with no matching tbViaturas row, with teQuilometros null. A plate
			// matching several tbViaturas rows repeats the catalogue row once per match.
			string query = $@"   SELECT           tbWebS_CatalogosArtigos.inCodigo,          tbWebS_CatalogosArtigos.inArtigo,          tbWebS_CatalogosArtigos.teMatricula,          tbViaturas.teQuilometros,          tbWebS_CatalogosArtigos.nuStock,          tbWebS_CatalogosArtigos.teCampo1,          tbWebS_CatalogosArtigos.teCampo2,          tbWebS_CatalogosArtigos.teCampo3,          tbWebS_CatalogosArtigos.teCampo4,          tbWebS_CatalogosArtigos.teCampo5,          tbWebS_CatalogosArtigos.teCampo6,          tbWebS_CatalogosArtigos.teCampo7,          tbWebS_CatalogosArtigos.teCampo8,          tbWebS_CatalogosArtigos.teCampo9,          tbWebS_CatalogosArtigos.teCampo10,          tbWebS_CatalogosArtigos.teCampo11,          tbWebS_CatalogosArtigos.teCampo12,          tbWebS_CatalogosArtigos.teCampo13,          tbWebS_CatalogosArtigos.teCampo14,          tbWebS_CatalogosArtigos.teCampo15,          tbWebS_CatalogosArtigos.teCampo16,          tbWebS_CatalogosArtigos.teCampo17,          tbWebS_CatalogosArtigos.teCampo18,          tbWebS_CatalogosArtigos.teCampo19,          tbWebS_CatalogosArtigos.teCampo20,          tbWebS_CatalogosArtigos.teUtilizador,          tbWebS_CatalogosArtigos.dhData      FROM tbWebS_CatalogosArtigos             LEFT JOIN tbViaturas on tbViaturas.teMatricula=tbWebS_CatalogosArtigos.teMatricula " +
				$@"     WHERE tbWebS_CatalogosArtigos.inArtigo={id}";

            // Only Tables[0] is read. Each DataRow goes to the model constructor, so the selected
            // columns must stay in step with what that constructor reads.
            return coneccao.GetRegistos(query).Tables[0].AsEnumerable()
                .Select(tabela => new tbWebS_CatalogosArtigos_Model(tabela)).ToList();

        }

        /// <summary>
        /// devolve registo da BD
        /// </summary>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegisto()
        {
            // Same SELECT with no WHERE clause, so every catalogue row is returned, joined to its
            // vehicle kilometres where a plate matches.
            string query = $@"   SELECT           tbWebS_CatalogosArtigos.inCodigo,          tbWebS_CatalogosArtigos.inArtigo,          tbWebS_CatalogosArtigos.teMatricula,          tbViaturas.teQuilometros,          tbWebS_CatalogosArtigos.nuStock,          tbWebS_CatalogosArtigos.teCampo1,          tbWebS_CatalogosArtigos.teCampo2,          tbWebS_CatalogosArtigos.teCampo3,          tbWebS_CatalogosArtigos.teCampo4,          tbWebS_CatalogosArtigos.teCampo5,          tbWebS_CatalogosArtigos.teCampo6,          tbWebS_CatalogosArtigos.teCampo7,          tbWebS_CatalogosArtigos.teCampo8,          tbWebS_CatalogosArtigos.teCampo9,          tbWebS_CatalogosArtigos.teCampo10,          tbWebS_CatalogosArtigos.teCampo11,          tbWebS_CatalogosArtigos.teCampo12,          tbWebS_CatalogosArtigos.teCampo13,          tbWebS_CatalogosArtigos.teCampo14,          tbWebS_CatalogosArtigos.teCampo15,          tbWebS_CatalogosArtigos.teCampo16,          tbWebS_CatalogosArtigos.teCampo17,          tbWebS_CatalogosArtigos.teCampo18,          tbWebS_CatalogosArtigos.teCampo19,          tbWebS_CatalogosArtigos.teCampo20,          tbWebS_CatalogosArtigos.teUtilizador,          tbWebS_CatalogosArtigos.dhData      FROM tbWebS_CatalogosArtigos             LEFT JOIN tbViaturas on tbViaturas.teMatricula=tbWebS_CatalogosArtigos.teMatricula ";

            return coneccao.GetRegistos(query).Tables[0].AsEnumerable()
                .Select(tabela => new tbWebS_CatalogosArtigos_Model(tabela)).ToList();

        }

        /// <summary>
        /// devolve registo da BD
        /// </summary>
        public List<tbWebS_CatalogosArtigos_Model> DevolveRegisto(List<int> id)
        {
            // Builds the IN list from the ids, e.g. [3, 7, 12] becomes "3,7,12". An empty list
            // gives "in ()", which SQL Server rejects, so callers should pass at least one id. A
            // null list throws inside String.Join before any query runs.
            var ids = String.Join(",",id);
            string query = $@"   SELECT           tbWebS_CatalogosArtigos.inCodigo,          tbWebS_CatalogosArtigos.inArtigo,          tbWebS_CatalogosArtigos.teMatricula,          tbViaturas.teQuilometros,          tbWebS_CatalogosArtigos.nuStock,          tbWebS_CatalogosArtigos.teCampo1,          tbWebS_CatalogosArtigos.teCampo2,          tbWebS_CatalogosArtigos.teCampo3,          tbWebS_CatalogosArtigos.teCampo4,          tbWebS_CatalogosArtigos.teCampo5,          tbWebS_CatalogosArtigos.teCampo6,          tbWebS_CatalogosArtigos.teCampo7,          tbWebS_CatalogosArtigos.teCampo8,          tbWebS_CatalogosArtigos.teCampo9,          tbWebS_CatalogosArtigos.teCampo10,          tbWebS_CatalogosArtigos.teCampo11,          tbWebS_CatalogosArtigos.teCampo12,          tbWebS_CatalogosArtigos.teCampo13,          tbWebS_CatalogosArtigos.teCampo14,          tbWebS_CatalogosArtigos.teCampo15,          tbWebS_CatalogosArtigos.teCampo16,          tbWebS_CatalogosArtigos.teCampo17,          tbWebS_CatalogosArtigos.teCampo18,          tbWebS_CatalogosArtigos.teCampo19,          tbWebS_CatalogosArtigos.teCampo20,          tbWebS_CatalogosArtigos.teUtilizador,          tbWebS_CatalogosArtigos.dhData      FROM tbWebS_CatalogosArtigos             LEFT JOIN tbViaturas on tbViaturas.teMatricula=tbWebS_CatalogosArtigos.teMatricula      WHERE tbWebS_CatalogosArtigos.inArtigo in ({ids})";

            // Duplicate ids in the input do not duplicate rows, because IN matches each row once.
            return coneccao.GetRegistos(query).Tables[0].AsEnumerable()
                .Select(tabela => new tbWebS_CatalogosArtigos_Model(tabela)).ToList();

        }

        /// <summary>
        /// verifica se existe registo 
        /// </summary>
        public bool ExisteRegisto(int id)
        {
            // Counts by inArtigo, not inCodigo, so this answers whether the article has any
            // catalogue row at all.
            var query = $"SELECT COUNT(*) FROM tbWebS_CatalogosArtigos WHERE inArtigo={id}";

            // GetValor returns the count as text, and int.Parse turns it back into a number. Any
            // count of 1 or more gives true.
            return int.Parse(coneccao.GetValor(query)) > 0;
        }

        public List<string> DevolveCampo1()
        {

            // DISTINCT returns each teCampo1 value once. A NULL teCampo1 becomes a single row, and
            // SQL Server sorts it ahead of the other values.
            string query = @"select DISTINCT teCampo1 from tbWebS_CatalogosArtigos ORDER BY teCampo1";

            // Takes the only selected column of each row and converts it with ToString, so a NULL
            // comes back as the DBNull string form rather than null.
            return coneccao.GetRegistos(query).Tables[0].AsEnumerable()
                .Select(x => x.ItemArray[0].ToString()).ToList();
        }

        public List<string> DevolveCampo2(string campo1)
        {
            // Single quotes are doubled before the value is placed in the literal, e.g. d'ouro
            // becomes 'd''ouro'. If campo1 is null, ?. yields null and the concatenation adds
            // nothing, so the filter becomes teCampo1='' and rows whose teCampo1 is NULL do not
            // match.
            string query = "select DISTINCT teCampo2 from tbWebS_CatalogosArtigos WHERE teCampo1='" + campo1?.Replace("'", "''") + "' ORDER BY teCampo2";

            return coneccao.GetRegistos(query).Tables[0].AsEnumerable()
                .Select(x => x.ItemArray[0].ToString()).ToList();

        }

        /// <summary>
        /// Returns true with saiMensagem "OK" when SetExecuta completes. model.inCodigo is not
        /// used: the key is computed inside the INSERT.
        /// </summary>
        public bool AdicionaRegisto(tbWebS_CatalogosArtigos_Model model, out string saiMensagem)
        {



            // The column list and the VALUES list must stay in the same order, including dhData
            // before teUtilizador. The tabs and spaces in each fragment only separate tokens.
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO tbWebS_CatalogosArtigos");
            query.Append(" (");
            query.Append("          inCodigo");
            query.Append("          ,inArtigo");
            query.Append("          ,teMatricula");
            query.Append("          ,nuStock");
            query.Append("          ,teCampo1");
            query.Append(" \t\t    ,teCampo2");
            query.Append(" \t\t    ,teCampo3");
            query.Append(" \t\t    ,teCampo4");
            query.Append(" \t\t    ,teCampo5");
            query.Append(" \t\t    ,teCampo6");
            query.Append(" \t\t    ,teCampo7");
            query.Append(" \t\t    ,teCampo8");
            query.Append(" \t\t    ,teCampo9");
            query.Append(" \t\t    ,teCampo10");
            query.Append("          ,teCampo11");
            query.Append(" \t\t    ,teCampo12");
            query.Append(" \t\t    ,teCampo13");
            query.Append(" \t\t    ,teCampo14");
            query.Append(" \t\t    ,teCampo15");
            query.Append(" \t\t    ,teCampo16");
            query.Append(" \t\t    ,teCampo17");
            query.Append(" \t\t    ,teCampo18");
            query.Append(" \t\t    ,teCampo19");
            query.Append(" \t\t    ,teCampo20");
            query.Append(" \t\t    ,dhData");
            query.Append(" \t\t    ,teUtilizador");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            // Computes the new key as the current maximum plus one, e.g. 41 gives 42, and an empty
            // table gives ISNULL(NULL,0)+1 = 1. UPDLOCK with HOLDLOCK keeps the read range locked
            // until the transaction ends, so two inserts in progress cannot both read the same
            // maximum.
            query.Append(" \t\t        (SELECT ISNULL(MAX(inCodigo),0) + 1 FROM tbWebS_CatalogosArtigos WITH (UPDLOCK, HOLDLOCK))");
            query.Append(" \t\t       ,@inArtigo");
            query.Append(" \t\t       ,@teMatricula");
            query.Append(" \t\t       ,@nuStock");
            query.Append(" \t\t       ,@teCampo1");
            query.Append(" \t\t       ,@teCampo2");
            query.Append(" \t\t       ,@teCampo3");
            query.Append(" \t\t       ,@teCampo4");
            query.Append(" \t\t       ,@teCampo5");
            query.Append(" \t\t       ,@teCampo6");
            query.Append(" \t\t       ,@teCampo7");
            query.Append(" \t\t       ,@teCampo8");
            query.Append(" \t\t       ,@teCampo9");
            query.Append(" \t\t       ,@teCampo10");
            query.Append(" \t\t       ,@teCampo11");
            query.Append(" \t\t       ,@teCampo12");
            query.Append(" \t\t       ,@teCampo13");
            query.Append(" \t\t       ,@teCampo14");
            query.Append(" \t\t       ,@teCampo15");
            query.Append(" \t\t       ,@teCampo16");
            query.Append(" \t\t       ,@teCampo17");
            query.Append(" \t\t       ,@teCampo18");
            query.Append(" \t\t       ,@teCampo19");
            query.Append(" \t\t       ,@teCampo20");
            query.Append(" \t\t       ,@dhData");
            query.Append(" \t\t       ,@teUtilizador");
            query.Append(" )");
            // Placed after the INSERT in the same command text, so the procedure runs with the
            // table name once the row has been added. The preceding " )" closes the VALUES list.
            query.Append("EXEC WebTrataCamposNulls 'tbWebS_CatalogosArtigos'");

            // The parameters are built before the try block. An exception here, such as ToString
            // on a null teMatricula, reaches the caller instead of becoming saiMensagem.
            List<ParametrosSql> parms = new List<ParametrosSql>();
            // inArtigo is sent as its string form, and ParametrosSql receives it as text.
            parms.Add(new ParametrosSql("@inArtigo", model.inArtigo.ToString()));
            parms.Add(new ParametrosSql("@teMatricula", model.teMatricula.ToString()));
            parms.Add(new ParametrosSql("@nuStock", model.nuStock));
            parms.Add(new ParametrosSql("@teCampo1", model.teCampo1));
            parms.Add(new ParametrosSql("@teCampo2", model.teCampo2));
            parms.Add(new ParametrosSql("@teCampo3", model.teCampo3));
            parms.Add(new ParametrosSql("@teCampo4", model.teCampo4));
            parms.Add(new ParametrosSql("@teCampo5", model.teCampo5));
            parms.Add(new ParametrosSql("@teCampo6", model.teCampo6));
            parms.Add(new ParametrosSql("@teCampo7", model.teCampo7));
            parms.Add(new ParametrosSql("@teCampo8", model.teCampo8));
            parms.Add(new ParametrosSql("@teCampo9", model.teCampo9));
            parms.Add(new ParametrosSql("@teCampo10", model.teCampo10));
            parms.Add(new ParametrosSql("@teCampo11", model.teCampo11));
            parms.Add(new ParametrosSql("@teCampo12", model.teCampo12));
            parms.Add(new ParametrosSql("@teCampo13", model.teCampo13));
            parms.Add(new ParametrosSql("@teCampo14", model.teCampo14));
            parms.Add(new ParametrosSql("@teCampo15", model.teCampo15));
            parms.Add(new ParametrosSql("@teCampo16", model.teCampo16));
            parms.Add(new ParametrosSql("@teCampo17", model.teCampo17));
            parms.Add(new ParametrosSql("@teCampo18", model.teCampo18));
            parms.Add(new ParametrosSql("@teCampo19", model.teCampo19));
            parms.Add(new ParametrosSql("@teCampo20", model.teCampo20));
            parms.Add(new ParametrosSql("@dhData", model.dhData));
            parms.Add(new ParametrosSql("@teUtilizador", model.teUtilizador));

            try
            {
                // SQL errors from either statement in the batch land in the catch below.
                coneccao.SetExecuta(query.ToString(), parms);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // The message is prefixed with "Erro - " so callers can show it next to the false
                // result.
                saiMensagem = $"Erro - {ex.Message}";
                return false;
            }

        }

        /// <summary>
        /// Overwrites every data column of the row whose inCodigo equals model.inCodigo, so the
        /// model must carry that key. inCodigo itself is never changed, but inArtigo can be, which
        /// moves the row to another article.
        /// </summary>
        public bool AtualizaRegisto(tbWebS_CatalogosArtigos_Model model, out string saiMensagem)
        {
            // A definite value for the out parameter; both branches below replace it.
            saiMensagem = "0";

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWebS_CatalogosArtigos");
            query.Append(" SET");
            query.Append("\t\t    inArtigo = @inArtigo");
            query.Append("\t\t    ,teMatricula = @teMatricula");
            query.Append("\t\t    ,nuStock = @nuStock");
            query.Append("\t\t    ,teCampo1 = @teCampo1");
            query.Append("\t\t    ,teCampo2 = @teCampo2");
            query.Append("\t\t    ,teCampo3 = @teCampo3");
            query.Append("\t\t    ,teCampo4 = @teCampo4");
            query.Append("\t\t    ,teCampo5 = @teCampo5");
            query.Append("\t\t    ,teCampo6 = @teCampo6");
            query.Append("\t\t    ,teCampo7 = @teCampo7");
            query.Append("\t\t    ,teCampo8 = @teCampo8");
            query.Append("\t\t    ,teCampo9 = @teCampo9");
            query.Append("\t\t    ,teCampo10 = @teCampo10");
            query.Append("\t\t    ,teCampo11 = @teCampo11");
            query.Append("\t\t    ,teCampo12 = @teCampo12");
            query.Append("\t\t    ,teCampo13 = @teCampo13");
            query.Append("\t\t    ,teCampo14 = @teCampo14");
            query.Append("\t\t    ,teCampo15 = @teCampo15");
            query.Append("\t\t    ,teCampo16 = @teCampo16");
            query.Append("\t\t    ,teCampo17 = @teCampo17");
            query.Append("\t\t    ,teCampo18 = @teCampo18");
            query.Append("\t\t    ,teCampo19 = @teCampo19");
            query.Append("\t\t    ,teCampo20 = @teCampo20");
            query.Append("\t\t    ,dhData = @dhData");
            query.Append("\t\t    ,teUtilizador = @teUtilizador");
            query.Append(" WHERE");
            // The WHERE uses only the key, so at most one row is changed. The result is still "OK"
            // if no row has that inCodigo, unless SetExecuta itself signals otherwise.
            query.Append("\t\t     inCodigo = @inCodigo ");

            List<ParametrosSql> parms = new List<ParametrosSql>();
            // As in the insert, the ToString calls here run outside the try, so an exception from
            // them reaches the caller directly.
            parms.Add(new ParametrosSql("@inCodigo", model.inCodigo.ToString()));
            parms.Add(new ParametrosSql("@inArtigo", model.inArtigo.ToString()));
            parms.Add(new ParametrosSql("@teMatricula", model.teMatricula.ToString()));
            parms.Add(new ParametrosSql("@nuStock", model.nuStock));
            parms.Add(new ParametrosSql("@teCampo1", model.teCampo1));
            parms.Add(new ParametrosSql("@teCampo2", model.teCampo2));
            parms.Add(new ParametrosSql("@teCampo3", model.teCampo3));
            parms.Add(new ParametrosSql("@teCampo4", model.teCampo4));
            parms.Add(new ParametrosSql("@teCampo5", model.teCampo5));
            parms.Add(new ParametrosSql("@teCampo6", model.teCampo6));
            parms.Add(new ParametrosSql("@teCampo7", model.teCampo7));
            parms.Add(new ParametrosSql("@teCampo8", model.teCampo8));
            parms.Add(new ParametrosSql("@teCampo9", model.teCampo9));
            parms.Add(new ParametrosSql("@teCampo10", model.teCampo10));
            parms.Add(new ParametrosSql("@teCampo11", model.teCampo11));
            parms.Add(new ParametrosSql("@teCampo12", model.teCampo12));
            parms.Add(new ParametrosSql("@teCampo13", model.teCampo13));
            parms.Add(new ParametrosSql("@teCampo14", model.teCampo14));
            parms.Add(new ParametrosSql("@teCampo15", model.teCampo15));
            parms.Add(new ParametrosSql("@teCampo16", model.teCampo16));
            parms.Add(new ParametrosSql("@teCampo17", model.teCampo17));
            parms.Add(new ParametrosSql("@teCampo18", model.teCampo18));
            parms.Add(new ParametrosSql("@teCampo19", model.teCampo19));
            parms.Add(new ParametrosSql("@teCampo20", model.teCampo20));
            parms.Add(new ParametrosSql("@dhData", model.dhData));
            parms.Add(new ParametrosSql("@teUtilizador", model.teUtilizador));

            try
            {
                // Same outcome handling as AdicionaRegisto: "OK" when the statement completes,
                // "Erro - " plus the message on any exception.
                coneccao.SetExecuta(query.ToString(), parms);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = $"Erro - {ex.Message}";
                return false;
            }

        }

        /// <summary>
        /// Deletes by inCodigo, the per-row key, not by inArtigo. Other rows of the same article
        /// stay in place.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            string query = "DELETE FROM tbWebS_CatalogosArtigos WHERE inCodigo = @inCodigo";

            // Unlike the insert and update, inCodigo is passed as an int rather than as its string
            // form.
            List<ParametrosSql> parms = new List<ParametrosSql>
            {
                new ParametrosSql("@inCodigo", inCodigo)
            };

            try
            {
                coneccao.SetExecuta(query, parms);
                // Set whenever SetExecuta returns without an exception, including when no row had
                // that inCodigo.
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                // Uses the same "Erro - " format as the insert and update, so callers can treat
                // all three write results the same way.
                saiMensagem = $"Erro - {ex.Message}";
                return false;
            }

        }

        /// <summary>
        /// obtem codigo para novo registo
        /// </summary>

    }
}
