/*
 * Reads, inserts, updates and deletes rows of tbEntidades_Garantias through one Connection opened
 * from the database name given to the constructor. DevolveRegistos loads a SQL template from a
 * file, fills its @inCodigo placeholder with a code filter or with nothing, and maps each returned
 * row to a model. AdicionaRegisto lets the database work out the next code inside the INSERT and
 * reads it back through OUTPUT. AtualizaRegisto and ApagaRegisto act on the row with the matching
 * inCodigo. The write methods report failure through the out message and a 0 or false return
 * instead of throwing.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbEntidades_Garantias_Dal
    {
        /// <summary>
        /// Only state of the instance; every method runs its own statement through it.
        /// </summary>
        private Connection coneccao;

        #region Contrutor

        public tbEntidades_Garantias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Métodos auxiliares
        /// <summary>
        /// Returns the template file's whole text unchanged; a missing file makes the StreamReader
        /// constructor throw before anything is read.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            StreamReader ler = new StreamReader(ficheiro);
            sb.Append(ler.ReadToEnd());
            ler.Close();
            return sb.ToString();
        }

        #endregion

        #region CRUD

        public List<tbEntidades_Garantias_Model> DevolveRegistos(int inCodigo,string ficheiro)
        {
            string filtro = "";
            var parametros = new List<Connection.ParametrosSql>();
            string sqlQuery = QueryPrincipal(ficheiro);
            // Only a positive code adds a filter, while 0 or a negative value returns every row
            // the template selects. For inCodigo 7 the placeholder becomes " AND
            // tbEntidades_Garantias.inCodigo = @inCodigo " and the @inCodigo parameter carries
            // "7".
            if (inCodigo > 0)
            {
                filtro += " AND tbEntidades_Garantias.inCodigo = @inCodigo ";
                // Replace swaps every occurrence of the placeholder text; the inserted clause
                // still contains @inCodigo, which then binds to the parameter added next.
                sqlQuery = sqlQuery.Replace("@inCodigo", filtro);
                parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            else
            {
                // The placeholder must go even without a filter, since SQL Server rejects a batch
                // that uses an undeclared @inCodigo variable.
                sqlQuery = sqlQuery.Replace("@inCodigo", "");
            }
            // Only the first result table is read, each DataRow feeding the model's constructor;
            // no matching rows give an empty list.
            return coneccao.GetRegistos(sqlQuery, parametros).Tables[0].AsEnumerable().Select(tabela => new tbEntidades_Garantias_Model(tabela)).ToList();

        }

        public int AdicionaRegisto(tbEntidades_Garantias_Model model, out string saiMensagem)
        {
            // MAX(inCodigo)+1 as seen before the insert (1 on an empty table); it is only sent as
            // the @inCodigo parameter, while the stored code comes from the subquery in VALUES.
            int inCodigo = GetMaxInCodigo();

            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append("INSERT INTO tbEntidades_Garantias");
            sqlQuery.Append("      (");
            sqlQuery.Append("           [inCodigo]");
            sqlQuery.Append("		    ,[teDesignacao]");
            sqlQuery.Append("		)");
            sqlQuery.Append("      OUTPUT INSERTED.inCodigo VALUES");
            sqlQuery.Append("         (");
            // UPDLOCK with HOLDLOCK keeps the range read for MAX locked until the statement's
            // transaction ends, so a concurrent insert waits instead of reading the same maximum.
            sqlQuery.Append("		        (SELECT ISNULL(MAX(inCodigo),0) + 1 FROM tbEntidades_Garantias WITH (UPDLOCK, HOLDLOCK))");
            sqlQuery.Append("		       ,@teDesignacao");
            sqlQuery.Append("         )");
            // Runs in the same batch right after the insert, with the table name as argument; the
            // OUTPUT row is still the batch's first result set.
            sqlQuery.Append("EXEC WebTrataCamposNulls 'tbEntidades_Garantias'");
            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            try
            {
                // The single cell of the OUTPUT row is the new code, e.g. 4 when the highest
                // existing code was 3.
                inCodigo = Convert.ToInt32(coneccao.GetRegistos(sqlQuery.ToString(), parametros).Tables[0].Rows[0][0]);

                saiMensagem = "OK";
                return inCodigo;
            }
            catch (Exception ex)
            {
                // Any failure, from the database or from converting the returned cell, is reported
                // through the message rather than thrown.
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        public bool AtualizaRegisto(tbEntidades_Garantias_Model model, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append("UPDATE tbEntidades_Garantias");
            sqlQuery.Append("      SET");
            sqlQuery.Append("		    teDesignacao = @teDesignacao");
            sqlQuery.Append("      WHERE");
            sqlQuery.Append("		        inCodigo = @inCodigo ");
            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@inCodigo", model.inCodigo.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            try
            {
                // Success means only that SetExecuta raised no exception; the number of affected
                // rows is not examined here.
                coneccao.SetExecuta(sqlQuery.ToString(), parametros);

                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Deletes by key alone; the code goes in as an int parameter, unlike the text values
            // the other methods pass.
            var sqlQuery = "DELETE FROM tbEntidades_Garantias WHERE inCodigo = @inCodigo" ;

            var parametros = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@inCodigo", inCodigo)
            };
            try
            {
                coneccao.SetExecuta(sqlQuery, parametros);

                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
        #endregion

        #region Métodos Auxiliares CRUD
        /// <summary>
        /// Parses the scalar text from GetValor and adds 1: an empty table gives 0 + 1 = 1, a
        /// highest code of 9 gives 10.
        /// </summary>
        int GetMaxInCodigo()
        {
            return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbEntidades_Garantias")) + 1;
        }

        #endregion
    }
}
