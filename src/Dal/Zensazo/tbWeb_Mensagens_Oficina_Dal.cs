/*
 * Reads and writes rows of tbWeb_Mensagens_Oficina, which are messages tied to a client and to a
 * document by number and type, with an operator, subject, text, type, and read and accepted flags.
 * DevolveRegistos loads a SQL template from ficheiro via QueryPrincipal and fills or blanks its
 * filter placeholders. It can then page the query, fills the @paginado column and maps each row to
 * a tbWeb_Mensagens_Oficina_Model. AdicionaRegisto takes its key from GetMaxInCodigo, and each
 * write method returns its outcome through saiMensagem instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Model.Zensazo;
using static Dal.Connection;
using System.Data;

namespace Dal.Zensazo
{
    public class tbWeb_Mensagens_Oficina_Dal
    {
        /// <summary>
        /// A Connection built once in the constructor from bd and shared by all calls on this
        /// instance.
        /// </summary>
        Connection coneccao;
        public tbWeb_Mensagens_Oficina_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }
        /// <summary>
        /// Returns the full text of the template file at path ficheiro, which DevolveRegistos then
        /// edits by string replacement.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();
            return query.ToString();
        }

        /// <summary>
        /// Filters apply only for ids above zero, a non-empty teDocumento_Tipo and a non-null
        /// loLida. totalPaginas is assigned on every path: it holds the real page count when paging
        /// and 1 otherwise.
        /// </summary>
        public List<Model.Zensazo.tbWeb_Mensagens_Oficina_Model> DevolveRegistos(int inCodigo, int inCliente, int inDocumento_Numero, String teDocumento_Tipo, Nullable<Boolean> loLida, Nullable<Int32> pagina, Nullable<Int32> numeroRegistos, out int totalPaginas, String ficheiro)
        {
            String queryAux = "";
            List<Connection.ParametrosSql> listparm = new List<ParametrosSql>();
            String query = QueryPrincipal(ficheiro);
            String queryCount = "SELECT COUNT(*) FROM tbWeb_Mensagens_Oficina WHERE inCodigo> 0";
            // Each active filter appends its AND condition to queryAux, puts it in place of its
            // placeholder and binds a parameter; each inactive filter blanks its placeholder.
            if (inCodigo > 0)
            {
                queryAux += "   AND tbWeb_Mensagens_Oficina.inCodigo= @inCodigo ";
                query = query.Replace("@inCodigo", queryAux);
                listparm.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }

            if (inCliente > 0)
            {
                queryAux += "   AND tbWeb_Mensagens_Oficina.inCliente= @inCliente ";
                query = query.Replace("@inCliente", queryAux);
                listparm.Add(new ParametrosSql("@inCliente", inCliente));
            }
            else
            {
                query = query.Replace("@inCliente", "");
            }
            if (inDocumento_Numero > 0)
            {
                queryAux += "   AND tbWeb_Mensagens_Oficina.inDocumento_Numero= @inDocumento_Numero ";
                query = query.Replace("@inDocumento_Numero", queryAux);
                listparm.Add(new ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero", "");
            }
            if (!String.IsNullOrEmpty(teDocumento_Tipo))
            {
                queryAux += "   AND tbWeb_Mensagens_Oficina.teDocumento_Tipo = @teDocumento_Tipo ";
                query = query.Replace("@teDocumento_Tipo", queryAux);
                listparm.Add(new ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                query = query.Replace("@teDocumento_Tipo", "");
            }
            if (loLida != null)
            {
                queryAux += "   AND tbWeb_Mensagens_Oficina.loLida = @loLida ";
                query = query.Replace("@loLida", queryAux);
                listparm.Add(new ParametrosSql("@loLida", loLida));
            }
            else
            {
                query = query.Replace("@loLida", "");
            }
            // This is applied once after all filters, so the count query carries the same
            // conditions and parameter names as the main query and can reuse listparm.
            queryCount += queryAux;
            int totalRegistos = 0;
            // Paging needs pagina (1-based) and numeroRegistos both set and positive; for example,
            // pagina 2 with 20 rows per page becomes OFFSET 20 ROWS FETCH NEXT 20 ROWS ONLY.
            if (pagina != null && numeroRegistos != null)
            {
                if (pagina > 0 && numeroRegistos > 0)
                {
                    pagina = pagina - 1;
                    int numVir = (int)(pagina * numeroRegistos);
                    // The OFFSET clause is added at the very end of the template text, so it
                    // follows whatever the template ends with.
                    query += " OFFSET " + numVir + " ROWS FETCH NEXT " + numeroRegistos + " ROWS ONLY ";
                    // When paging, each row carries a Total column from COUNT(*) OVER(), which
                    // counts the rows before OFFSET/FETCH is applied; without paging that column
                    // is the constant 0.
                    query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
                    totalRegistos = int.Parse(coneccao.GetRegistos(queryCount, listparm).Tables[0].Rows[0].ItemArray[0].ToString());
                    // The page count rounds up: 45 matching rows at 20 per page gives 2.25, so 3
                    // pages, and 0 rows gives 0.
                    totalPaginas = (int) Math.Ceiling((decimal) totalRegistos / (decimal) numeroRegistos);
                    
                }
                else
                {
                    // Without valid paging, the result counts as a single page, even when it is
                    // empty.
                    totalPaginas = 1;
                    query = query.Replace("@paginado", "0 Total");
                }
            }
            else
            {
                totalPaginas = 1;
                query = query.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(query, listparm).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbWeb_Mensagens_Oficina_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Inserts one row under the next free inCodigo and returns that code, or returns 0 with
        /// the error text if the command throws; model.inCodigo is not used.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Mensagens_Oficina_Model model, out String saiMensagem)
        {
            int maxCodigo = GetMaxInCodigo();
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO tbWeb_Mensagens_Oficina");
            query.Append(" (");
            query.Append("          inCodigo");
            query.Append("          ,inCliente");
            query.Append(" \t\t    ,inDocumento_Numero");
            query.Append(" \t\t    ,teDocumento_Tipo");
            query.Append(" \t\t    ,dhData");
            query.Append(" \t\t    ,byOperador");
            query.Append(" \t\t    ,teMensagem_Assunto");
            query.Append(" \t\t    ,teMensagem");
            query.Append(" \t\t    ,inTipo");
            query.Append(" \t\t    ,loLida");
            query.Append(" \t\t    ,loAceite");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            query.Append(" \t\t        @inCodigo");
            query.Append(" \t\t       ,@inCliente");
            query.Append(" \t\t       ,@inDocumento_Numero");
            query.Append(" \t\t       ,@teDocumento_Tipo");
            query.Append(" \t\t       ,@dhData");
            query.Append(" \t\t       ,@byOperador");
            query.Append(" \t\t       ,@teMensagem_Assunto");
            query.Append(" \t\t       ,@teMensagem");
            query.Append(" \t\t       ,@inTipo");
            query.Append(" \t\t       ,@loLida");
            query.Append(" \t\t       ,@loAceite");
            query.Append(" )");
            // WebTrataCamposNulls runs with this table's name in the same batch, after the INSERT.
            query.Append("EXEC WebTrataCamposNulls 'tbWeb_Mensagens_Oficina'");

            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>();
            listaPar.Add(new Connection.ParametrosSql("@inCodigo", maxCodigo.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@inCliente", model.inCliente.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@inDocumento_Numero", model.inDocumento_Numero));
            listaPar.Add(new Connection.ParametrosSql("@teDocumento_Tipo", model.teDocumento_Tipo));
            listaPar.Add(new Connection.ParametrosSql("@dhData", model.dhData));
            listaPar.Add(new Connection.ParametrosSql("@byOperador", model.byOperador.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@teMensagem_Assunto", model.teMensagem_Assunto));
            listaPar.Add(new Connection.ParametrosSql("@teMensagem", model.teMensagem));
            listaPar.Add(new Connection.ParametrosSql("@inTipo", model.inTipo));
            listaPar.Add(new Connection.ParametrosSql("@loLida", model.loLida));
            listaPar.Add(new Connection.ParametrosSql("@loAceite", model.loAceite));

            try
            {
                coneccao.SetExecuta(query.ToString(), listaPar);
                saiMensagem = "OK";
                return maxCodigo;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Updates only loLida for the row with model.inCodigo; true means SetExecuta did not
        /// throw.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_Mensagens_Oficina_Model model, out String saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWeb_Mensagens_Oficina");
            query.Append(" SET");
            query.Append("\t\t    loLida = @loLida");
            query.Append(" WHERE");
            query.Append("\t\t     inCodigo = @inCodigo ");

            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>();
            listaPar.Add(new Connection.ParametrosSql("@inCodigo", model.inCodigo.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@loLida", model.loLida.ToString()));
            try
            {
                coneccao.SetExecuta(query.ToString(), listaPar);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes by inCodigo and reports success whenever no exception is raised, even if no row
        /// matched.
        /// </summary>
        public Boolean ApagaRegisto(int inCodigo, out String saiMensagem)
        {
            String query = "DELETE FROM tbWeb_Mensagens_Oficina WHERE inCodigo = @inCodigo";

            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>() {
                    new Connection.ParametrosSql("@inCodigo", inCodigo)
                };
            try
            {
                coneccao.SetExecuta(query, listaPar);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The next key is the highest inCodigo plus one across the whole table; ISNULL gives 0 for
        /// an empty table, so the first key is 1.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Mensagens_Oficina")) + 1;
        }
    }
}
