/*
 * Reads and maintains rows of tbViaturas_Cilindradas (inCodigo, teDescricao, inArtigo,
 * inArtigo_IUC) through one Connection opened from the database name passed to the constructor.
 * DevolveRegistos loads a SQL template from a file and replaces its @inCodigo, @teDescricao and
 * @inArtigo placeholders with filter clauses or with empty text. It then maps the first result
 * table to models. AdicionaRegisto computes the next code inside the INSERT and returns it from
 * OUTPUT INSERTED. AlteraRegisto and ApagaRegisto act on the row with the model's or the given
 * inCodigo, and write failures come back as 0 or false with an "Erro - " message instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Cilindradas_Dal
    {
        /// <summary>
        /// Only state of the instance, used by every query and command below.
        /// </summary>
        private Connection coneccao;

        public tbViaturas_Cilindradas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the template file's full text; a relative path is resolved against the process's
        /// current directory.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sJsonQuerie = new StringBuilder();
            StreamReader streamReader = new StreamReader(ficheiro);
            sJsonQuerie.Append(streamReader.ReadToEnd());
            streamReader.Close();
            return sJsonQuerie.ToString();
        }

        public List<tbViaturas_Cilindradas_Model> DevolveRegistos(int inCodigo,string teDescricao,int inArtigo, string ficheiro)
        {
            string soma1 = "";

            List<Connection.ParametrosSql> oParametros = new List<Connection.ParametrosSql>();
            string sQuery = QueryPrincipal(ficheiro);
            // A positive code filters by equality; 0 or less just removes the placeholder from the
            // template.
            if (inCodigo > 0)//inCodigo
            {
                soma1 += " AND tbViaturas_Cilindradas.inCodigo = @inCodigo";
                sQuery = sQuery.Replace("@inCodigo", soma1);
                oParametros.Add(new Connection.ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                sQuery = sQuery.Replace("@inCodigo", "");
            }
            // Null, empty or whitespace-only text leaves this filter out; otherwise the
            // description is matched as a substring, with % on both sides.
            if (!string.IsNullOrWhiteSpace(teDescricao))//teDescricao
            {
                // The search text is a parameter joined to the wildcards in SQL, so any % or _ it
                // contains still act as LIKE wildcards.
                soma1 += " AND tbViaturas_Cilindradas.teDescricao like '%' + @teDescricao + '%'";
                sQuery = sQuery.Replace("@teDescricao", soma1);
                oParametros.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                sQuery = sQuery.Replace("@teDescricao", "");
            }
            // inArtigo filters only when positive, the same rule as inCodigo.
            if (inArtigo > 0)//inArtigo
            {
                soma1 += " AND tbViaturas_Cilindradas.inArtigo = @inArtigo";
                sQuery = sQuery.Replace("@inArtigo", soma1);
                oParametros.Add(new Connection.ParametrosSql("inArtigo", inArtigo.ToString()));
            }
            else
            {
                sQuery = sQuery.Replace("@inArtigo", "");
            }
            // Each row of the first result table becomes a model through its DataRow constructor;
            // no matches give an empty list.
            var lReg = (from tabela in coneccao.GetRegistos(sQuery, oParametros).Tables[0].AsEnumerable()
                        select new tbViaturas_Cilindradas_Model(tabela)).ToList();
            return lReg;

        }

        public int AdicionaRegisto(tbViaturas_Cilindradas_Model modelo, out string saiMensagem)
        {
            // MAX(inCodigo)+1 read before the insert (1 on an empty table); it only travels as the
            // @inCodigo parameter, while the stored code comes from the subquery in VALUES.
            int modelo_inCodigo = GetMaxInCodigo();
            StringBuilder sQuery = new StringBuilder();
            sQuery.Append("INSERT INTO tbViaturas_Cilindradas");
            sQuery.Append("      (");
            sQuery.Append("           [inCodigo]");
            sQuery.Append("          ,[teDescricao]");
            sQuery.Append("          ,[inArtigo]");
            sQuery.Append("          ,[inArtigo_IUC]");
            sQuery.Append("		)");
            sQuery.Append("      OUTPUT INSERTED.inCodigo VALUES");
            sQuery.Append("         (");
            // UPDLOCK with HOLDLOCK holds the range read for MAX until the statement's transaction
            // ends, so concurrent inserts wait instead of reading the same maximum.
            sQuery.Append("		        (SELECT ISNULL(MAX(inCodigo),0) + 1 FROM tbViaturas_Cilindradas WITH (UPDLOCK, HOLDLOCK))");
            sQuery.Append("		       ,@teDescricao");
            sQuery.Append("		       ,@inArtigo");
            sQuery.Append("		       ,@inArtigo_IUC");
            sQuery.Append("         )");
            // Runs in the same batch after the insert with the table name as argument; the OUTPUT
            // row stays the first result table.
            sQuery.Append("EXEC WebTrataCamposNulls 'tbViaturas_Cilindradas'");

            List<Connection.ParametrosSql> oParametros = new List<Connection.ParametrosSql>();

            oParametros.Add(new Connection.ParametrosSql("@inCodigo", modelo_inCodigo.ToString()));
            oParametros.Add(new Connection.ParametrosSql("@teDescricao", modelo.teDescricao));
            oParametros.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo));
            oParametros.Add(new Connection.ParametrosSql("@inArtigo_IUC", modelo.inArtigo_IUC));

            try
            {
                // The OUTPUT row's single cell is the code just inserted, e.g. 8 when the highest
                // existing code was 7.
                modelo_inCodigo = Convert.ToInt32(coneccao.GetRegistos(sQuery.ToString(), oParametros).Tables[0].Rows[0][0]);
                saiMensagem = "OK";
                return modelo_inCodigo;

            }
            catch (Exception ex)
            {
                // Database or conversion errors land here; the caller gets 0 and the exception
                // text after "Erro - ".
                saiMensagem = "Erro - "+ex.Message;
                return 0;
            }
        }

        public bool AlteraRegisto(tbViaturas_Cilindradas_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder sQuery = new StringBuilder();
            sQuery.Append("UPDATE tbViaturas_Cilindradas");
            sQuery.Append("      SET");
            sQuery.Append("		    teDescricao = @teDescricao");
            sQuery.Append("		    ,inArtigo = @inArtigo");
            sQuery.Append("		    ,inArtigo_IUC = @inArtigo_IUC");
            sQuery.Append("      WHERE");
            // Every column except the key is overwritten from the model, so a caller must pass a
            // fully filled model; there is no partial update.
            sQuery.Append("		        inCodigo = @inCodigo ");

            List<Connection.ParametrosSql> oParametros = new List<Connection.ParametrosSql>();
            oParametros.Add(new Connection.ParametrosSql("@inCodigo", modelo.inCodigo));
            oParametros.Add(new Connection.ParametrosSql("@teDescricao", modelo.teDescricao));
            oParametros.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo));
            oParametros.Add(new Connection.ParametrosSql("@inArtigo_IUC", modelo.inArtigo_IUC));

            try
            {
                // Success is judged only by the absence of an exception; the affected row count is
                // not read.
                coneccao.SetExecuta(sQuery.ToString(), oParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - "+ex.Message;
                return false;
            }
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Deletes the row with the given code, which is sent as an int parameter.
            string sQuery = "DELETE FROM tbViaturas_Cilindradas WHERE inCodigo = @inCodigo";

            List<Connection.ParametrosSql> oParametros = new List<Connection.ParametrosSql>() { new Connection.ParametrosSql("@inCodigo", inCodigo) };

            try
            {
                coneccao.SetExecuta(sQuery, oParametros);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - "+ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Scalar text from GetValor parsed as int plus 1: an empty table gives 1, a highest code
        /// of 12 gives 13. Since AdicionaRegisto calls this before its try block, a failure here
        /// reaches the caller as an exception.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbViaturas_Cilindradas")) + 1;
        }
    }
}
