/*
 * Reads and writes rows of tbWeb_Mensagens, which are messages from a sending operator to a
 * receiving operator with a subject, text, read flag and two dates. Both read methods load a SQL
 * template from the file named by ficheiro through QueryPrincipal. They then fill or blank its
 * placeholders (@inCodigo, @byOperador_Envio, @byOperador_Destino, @loLida, @offset), run it
 * through the shared Connection and map each returned row to a tbWeb_Mensagens_Model.
 * AdicionaRegisto takes its key from GetMaxInCodigo just before the INSERT, and every write method
 * reports its outcome in an out message instead of throwing.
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
    public class tbWeb_Mensagens_Dal
    {
        /// <summary>
        /// The single Connection used by every query of this instance; it is built once in the
        /// constructor from bd.
        /// </summary>
        Connection coneccao;
        public tbWeb_Mensagens_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }
        /// <summary>
        /// Returns the whole text of the file at path ficheiro; the read methods use it as a SQL
        /// template and must replace each of its placeholders before running it.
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
        /// A filter is used only when inCodigo, opEnvio or opDestino is above zero, or when loLida
        /// is not null, so passing 0, 0, 0, null returns every row the template selects; this
        /// method never pages.
        /// </summary>
        public List<Model.Zensazo.tbWeb_Mensagens_Model> DevolveRegistos(int inCodigo, int opEnvio, int opDestino, Nullable<Boolean> loLida, String ficheiro)
        {
            String queryAux = "";
            List<Connection.ParametrosSql> listparm = new List<ParametrosSql>();
            String query = QueryPrincipal(ficheiro);

            // An active filter adds an AND condition to queryAux, puts that text in place of its
            // placeholder and binds the matching parameter; an inactive filter only blanks its
            // placeholder, so no unreplaced @name is left in the SQL.
            if (inCodigo > 0)
            {
                queryAux += "   AND tbWeb_Mensagens.inCodigo= @inCodigo ";
                query = query.Replace("@inCodigo", queryAux);
                listparm.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }

            if (opEnvio > 0)
            {
                queryAux += "   AND tbWeb_Mensagens.byOperador_Envio= @byOperador_Envio ";
                query = query.Replace("@byOperador_Envio", queryAux);
                listparm.Add(new ParametrosSql("@byOperador_Envio", opEnvio));
            }
            else
            {
                query = query.Replace("@byOperador_Envio", "");
            }

            if (opDestino > 0)
            {
                queryAux += "   AND tbWeb_Mensagens.byOperador_Destino= @byOperador_Destino ";
                query = query.Replace("@byOperador_Destino", queryAux);
                listparm.Add(new ParametrosSql("@byOperador_Destino", opDestino));
            }
            else
            {
                query = query.Replace("@byOperador_Destino", "");
            }
            if (loLida != null)
            {
                queryAux += "   AND tbWeb_Mensagens.loLida = @loLida ";
                query = query.Replace("@loLida", queryAux);
                listparm.Add(new ParametrosSql("@loLida", loLida));
            }
            else
            {
                query = query.Replace("@loLida", "");
            }
            // No paging here, so the @offset spot in the template is always emptied.
            query = query.Replace("@offset", "");
            // Only the first result table is read; each row becomes one model, and an empty result
            // gives an empty list.
            return coneccao.GetRegistos(query, listparm).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbWeb_Mensagens_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Filters on one employee as sender or receiver and can page the result; totalRegistos is
        /// set from a COUNT query only when paging is asked for and otherwise stays 0.
        /// </summary>
        public List<Model.Zensazo.tbWeb_Mensagens_Model> DevolveRegistosFuncionario(int inCodigo, int funcionario, Nullable<Int32> pagina, Nullable<Int32> numeroRegistos, Nullable<Boolean> loLida, out int totalRegistos, String ficheiro)
        {
            // The count query gets the same conditions appended as the main query, so
            // totalRegistos counts every matching row and not only the current page.
            String queryTotalRegistos = "SELECT COUNT(*) FROM tbWeb_Mensagens WHERE inCodigo>0";
            String queryAux = "";
            List<Connection.ParametrosSql> listparm = new List<ParametrosSql>();
            String query = QueryPrincipal(ficheiro);

            if (inCodigo > 0)
            {
                queryAux += "   AND tbWeb_Mensagens.inCodigo= @inCodigo ";
                queryTotalRegistos += queryAux;
                query = query.Replace("@inCodigo", queryAux);
                listparm.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }

            // The employee id goes into the SQL text as an integer literal with no parameter
            // bound, and one OR condition covers both operator columns, so the @byOperador_Destino
            // placeholder is just blanked.
            if ( funcionario > 0)
            {
                queryAux += $"   AND ( tbWeb_Mensagens.byOperador_Envio = {funcionario} OR tbWeb_Mensagens.byOperador_Destino = {funcionario} )";
                queryTotalRegistos += queryAux;
                query = query.Replace("@byOperador_Envio", queryAux);
                query = query.Replace("@byOperador_Destino","");
            }
            else
            {
                query = query.Replace("@byOperador_Envio", "");
                query = query.Replace("@byOperador_Destino", "");
            }
            if (loLida != null)
            {
                queryAux += "   AND tbWeb_Mensagens.loLida = @loLida ";
                queryTotalRegistos += queryAux;
                query = query.Replace("@loLida", queryAux);
                listparm.Add(new ParametrosSql("@loLida", loLida));
            }
            else
            {
                query = query.Replace("@loLida", "");
            }
            totalRegistos = 0;
            // Paging needs pagina (1-based) and numeroRegistos both set and above zero; for
            // example, pagina 3 with 20 rows per page becomes OFFSET 40 ROWS FETCH NEXT 20 ROWS
            // ONLY.
            if (pagina != null && numeroRegistos != null)
            {
                if (pagina > 0 && numeroRegistos > 0)
                {
                    pagina = pagina - 1;
                    int numVir = (int)(pagina * numeroRegistos);
                    query = query.Replace("@offset", " OFFSET " + numVir + " ROWS FETCH NEXT " + numeroRegistos + " ROWS ONLY ");
                    // The count runs with the same parameter list as the main query because it
                    // uses the same @inCodigo and @loLida names.
                    totalRegistos = int.Parse(coneccao.GetRegistos(queryTotalRegistos, listparm).Tables[0].Rows[0].ItemArray[0].ToString());
                }
                else
                    query = query.Replace("@offset", "");
            }
            else
                query = query.Replace("@offset", "");
            

            return coneccao.GetRegistos(query, listparm).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbWeb_Mensagens_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Inserts one message under the next free inCodigo and returns that code; if the command
        /// throws, it returns 0 and puts the error text in saiMensagem. The model's own inCodigo is
        /// not used.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Mensagens_Model model, out String saiMensagem)
        {
            // The code is read in a separate call before the INSERT runs; for example, a highest
            // existing code of 41 gives 42.
            int maxCodigo = GetMaxInCodigo();
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO tbWeb_Mensagens");
            query.Append(" (");
            query.Append("          inCodigo");
            query.Append("          ,byOperador_Envio");
            query.Append(" \t\t    ,byOperador_Destino");
            query.Append(" \t\t    ,teAssunto");
            query.Append(" \t\t    ,teMensagem");
            query.Append(" \t\t    ,loLida");
            query.Append(" \t\t    ,dhData");
            query.Append(" \t\t    ,dhDataAlarme");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            query.Append(" \t\t        @inCodigo");
            query.Append(" \t\t       ,@byOperador_Envio");
            query.Append(" \t\t       ,@byOperador_Destino");
            query.Append(" \t\t       ,@teAssunto");
            query.Append(" \t\t       ,@teMensagem");
            query.Append(" \t\t       ,@loLida");
            query.Append(" \t\t       ,@dhData");
            query.Append(" \t\t       ,@dhDataAlarme");
            query.Append(" )");
            // The stored procedure WebTrataCamposNulls runs in the same batch right after the
            // insert, called with this table's name.
            query.Append("EXEC WebTrataCamposNulls 'tbWeb_Mensagens'");

            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>();
            listaPar.Add(new Connection.ParametrosSql("@inCodigo", maxCodigo.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@byOperador_Envio", model.byOperador_Envio.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@byOperador_Destino", model.byOperador_Destino));
            listaPar.Add(new Connection.ParametrosSql("@teAssunto", model.teAssunto));
            listaPar.Add(new Connection.ParametrosSql("@teMensagem", model.teMensagem));
            listaPar.Add(new Connection.ParametrosSql("@loLida", model.loLida));
            listaPar.Add(new Connection.ParametrosSql("@dhData", model.dhData));
            listaPar.Add(new Connection.ParametrosSql("@dhDataAlarme", model.dhDataAlarme));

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
        /// Writes only loLida for the row with model.inCodigo and leaves the other model fields
        /// untouched; it returns true whenever SetExecuta does not throw.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_Mensagens_Model model, out String saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWeb_Mensagens");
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
        /// Deletes by inCodigo and reports success whenever the command raises no exception, even
        /// if no row had that code.
        /// </summary>
        public Boolean ApagaRegisto(int inCodigo, out String saiMensagem)
        {
            String query = "DELETE FROM tbWeb_Mensagens WHERE inCodigo = @inCodigo";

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
        /// The next key is the highest inCodigo plus one; ISNULL turns the MAX of an empty table
        /// into 0, so the first message gets 1.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Mensagens")) + 1;
        }
    }
}
