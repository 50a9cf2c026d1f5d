/*
 * Reads, inserts, updates and deletes SMS proposal rows in tbViaturas_Propostas_SMS, each holding
 * a code, a motive code and a message text. Listing fills a file-based SQL template, in which each
 * filter placeholder becomes an AND condition or disappears. ORDER BY inCodigo is then appended.
 * When paging, OFFSET/FETCH is added and @paginado becomes a total row count. Inserts take the
 * next code from GetMaxInCodigo, and write methods return failure plus an "Erro - " message
 * instead of throwing.
 */
using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Text;

namespace Dal.Zensazo
{
    public class tbViaturas_Propostas_SMS_Dal
    {
        Connection coneccao;

        public tbViaturas_Propostas_SMS_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        //metodo devolve string da query com base no caminho do ficheiro .sql correspondente
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder queryBase = new StringBuilder();
            StreamReader leitorTexto = new StreamReader(ficheiro);
            queryBase.Append(leitorTexto.ReadToEnd());
            leitorTexto.Close();

            return queryBase.ToString();
        }

        //metodo para devolver os registos da tabela tbViaturas_Propostas_SMS de acordo com os filtros enviados
        public List<tbViaturas_Propostas_SMS_Model> DevolveRegistos(int id, int inMotivo, int? pagina, int? numeroRegistos, string ficheiro)
        {
            // Each active filter (id or inMotivo above 0) puts only its own AND condition in place
            // of its placeholder and adds its parameter. A value of 0 or less deletes the
            // placeholder, so with both at 0 the template runs unfiltered.
            string clausula = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (id > 0)
            {
                clausula = "   AND tbViaturas_Propostas_SMS.inCodigo = @inCodigo ";
                query = query.Replace("@inCodigo", clausula);
                parametros.Add(new ParametrosSql("@inCodigo", id.ToString()));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }
            if (inMotivo > 0)
            {
                clausula = "   AND tbViaturas_Propostas_SMS.inMotivo = @inMotivo ";
                query = query.Replace("@inMotivo", clausula);
                parametros.Add(new ParametrosSql("@inMotivo", inMotivo.ToString()));
            }
            else
            {
                query = query.Replace("@inMotivo", "");
            }

            // ORDER BY is appended with no leading space, so the template text must end in
            // whitespace. It is also what makes the later OFFSET valid in SQL Server.
            query += $"ORDER BY tbViaturas_Propostas_SMS.inCodigo";

            if (pagina != null && pagina > 0 && numeroRegistos != null && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                // Page numbers start at 1: page 2 with 10 records gives inicio = 1 × 10 = 10,
                // skipping 10 rows and returning rows 11 to 20. Both values are ints and are
                // written into the SQL as numbers.
                int inicio = pagina.Value * numeroRegistos.Value;
                query += $" OFFSET {inicio} ROWS " +
                         $"FETCH NEXT {numeroRegistos} ROWS ONLY ";

                // COUNT(*) OVER() is worked out before OFFSET/FETCH, so every row on the page
                // carries the total of all matching rows. Unpaged calls get a constant 0 in the
                // Total column instead.
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                query = query.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable()
                                                                   .Select(tabela => new tbViaturas_Propostas_SMS_Model(tabela))
                                                                   .ToList();
        }

        //INSERIR
        public int AdicionaRegisto(tbViaturas_Propostas_SMS_Model modelo, out string saiMensagem)
        {
            //inCodigo
            int max = GetMaxInCodigo();

            // Returns the new code on success or 0 on failure. The code is MAX + 1, read before
            // the insert runs. WebTrataCamposNulls is called with the table name in the same
            // batch, right after the INSERT.
            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO tbViaturas_Propostas_SMS");
            query.Append("      (");
            query.Append("           [inCodigo]");
            query.Append("		    ,[inMotivo]");
            query.Append("          ,[teMensagem]");
            query.Append("		)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("		        @inCodigo");
            query.Append("		       ,@inMotivo");
            query.Append("		       ,@teMensagem");
            query.Append("         )");
            query.Append("EXEC WebTrataCamposNulls 'tbViaturas_Propostas_SMS'");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", max.ToString()));
            parametros.Add(new ParametrosSql("@inMotivo", modelo.inMotivo));
            parametros.Add(new ParametrosSql("@teMensagem", modelo.teMensagem));

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";

                return max;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return 0;
            }
        }

        //ALTERAR
        public bool AlteraRegisto(tbViaturas_Propostas_SMS_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            // Updates inMotivo and teMensagem of the row with the model's inCodigo; true reflects
            // only that SetExecuta did not throw, because the affected-row count is not read.
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbViaturas_Propostas_SMS");
            query.Append("      SET");
            query.Append("		    inMotivo = @inMotivo");
            query.Append("          ,teMensagem = @teMensagem");
            query.Append("      WHERE");
            query.Append("		        inCodigo = @inCodigo ");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", modelo.inCodigo));
            parametros.Add(new ParametrosSql("@inMotivo", modelo.inMotivo));
            parametros.Add(new ParametrosSql("@teMensagem", modelo.teMensagem));

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);

                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }
        //APAGAR
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            string query = $"DELETE FROM tbViaturas_Propostas_SMS WHERE inCodigo = @inCodigo";

            List<ParametrosSql> parametros = new List<ParametrosSql>() 
            { 
                new ParametrosSql("@inCodigo", inCodigo)
            };

            try
            {
                coneccao.SetExecuta(query, parametros);
                // The success text here is not "OK" as in the other write methods, so a caller
                // that tests for "OK" gets a mismatch after a successful delete.
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }

        }

        //PRIMARY KEY
        //SELECT ISNULL MAX + 1
        private int GetMaxInCodigo()
        {
            // An empty table gives 0 from ISNULL, so the first proposal gets code 1; the text from
            // GetValor must parse as an int.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbViaturas_Propostas_SMS")) + 1;
        }
    }
}
