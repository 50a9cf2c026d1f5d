/*
 * Reads and writes rows of tbArtigos_Caracteristicas through a Connection built from a database
 * name. DevolveRegistos loads a SQL template from a file, fills its placeholders with optional
 * filters and maps each returned row to a model. NovoRegisto takes the next number as the current
 * maximum plus one and inserts under a shared lock. ApagaRegisto deletes by number. Both report
 * the outcome of running their statement through an out message rather than letting that error
 * escape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Model;

namespace Dal.Zensazo
{
    public class tbArtigos_Caracteristicas_Dal
    {
        /// <summary>
        /// Created once per instance from the database name and used by every query in the class.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// Static, so all instances in the process share it, and number allocation plus insert run
        /// one caller at a time.
        /// </summary>
        private static readonly object bloqueioNovoRegisto = new object();
        public tbArtigos_Caracteristicas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the given file, which is the query template that
        /// DevolveRegistos edits.
        /// </summary>
        internal string QueryPrincipal(string ficheiro) 
        {
            StringBuilder query = new StringBuilder();

            System.IO.StreamReader file = new System.IO.StreamReader(ficheiro);
            query.Append(file.ReadToEnd());
            file.Close();

            return  query.ToString();
        }


        /// <summary>
        /// Obviamente que se devolvem registos :-)
        /// </summary>
        /// <param name="inNumero"></param>
        /// <param name="inArtigo"></param>
        /// <param name="teDescricao"></param>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        public List<Model.Gestoc.tbArtigos_Caracteristicas_Model> DevolveRegistos(int inNumero, int inArtigo, string teDescricao, string ficheiro)
        {
            string filtro = "";
            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>();

            // The template must contain the tokens @inNumero, @inArtigo and @teDescricao where
            // filters may go. Each token is either replaced by an AND clause that still refers to
            // the same token as its parameter, or removed.
            string query = QueryPrincipal(ficheiro);

            // Zero or negative values mean no filter. For example, inNumero 5, inArtigo 0 and
            // teDescricao null leave one AND clause and one parameter.
            if (inNumero > 0)
            {
                filtro = "   AND tbArtigos_Caracteristicas.inNumero = @inNumero ";
                query = query.Replace("@inNumero", filtro);
                parms.Add(new Connection.ParametrosSql("@inNumero", inNumero));
            }
            else
                query = query.Replace("@inNumero", "");

            if (inArtigo > 0)
            {
                filtro = "   AND tbArtigos_Caracteristicas.inArtigo = @inArtigo ";
                query = query.Replace("@inArtigo", filtro);
                parms.Add(new Connection.ParametrosSql("@inArtigo", inArtigo));
            }
            else
                query = query.Replace("@inArtigo", "");


            // A null or empty description adds no filter; otherwise the match is exact equality.
            if (!string.IsNullOrEmpty(teDescricao))
            {
                filtro = "   AND tbArtigos_Caracteristicas.teDescricao = @teDescricao ";
                query = query.Replace("@teDescricao", filtro);
                parms.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            }
            else
                query = query.Replace("@teDescricao", "");


            // Only the first table of the result is read, one model per row.
            List<Model.Gestoc.tbArtigos_Caracteristicas_Model> tsk = (from tabela in coneccao.GetRegistos(query, parms).Tables[0].AsEnumerable()
             select new Model.Gestoc.tbArtigos_Caracteristicas_Model(tabela)).ToList();

            return tsk;
        }

        public Int32 NovoRegisto(Model.Gestoc.tbArtigos_Caracteristicas_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            // GetMaxInCodigo runs outside the try, so a failure there propagates as an exception
            // instead of an Erro message.
            lock (bloqueioNovoRegisto)
            {
            int newInNumero = GetMaxInCodigo();
            StringBuilder sbQry = new StringBuilder();

            sbQry.Append("INSERT INTO tbArtigos_Caracteristicas");
            sbQry.Append("      (");
            sbQry.Append("          inNumero");
            sbQry.Append("         ,inArtigo");
            sbQry.Append("         ,teDescricao");
            sbQry.Append("		)");
            sbQry.Append("      VALUES");
            sbQry.Append("         (");
            sbQry.Append("		        @inNumero");
            sbQry.Append("		       ,@inArtigo");
            sbQry.Append("		       ,@teDescricao");
            sbQry.Append("         )");
            // The same batch runs WebTrataCamposNulls for this table right after the insert.
            sbQry.Append("EXEC WebTrataCamposNulls 'tbArtigos_Caracteristicas'");


            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@inNumero", newInNumero.ToString()),
                new Connection.ParametrosSql("@inArtigo", modelo.inArtigo),
                new Connection.ParametrosSql("@teDescricao", modelo.teDescricao)
            };

            try
            {
                coneccao.SetExecuta(sbQry.ToString(), parms);
                saiMensagem = "OK";
                // On success the allocated number is returned; on failure 0 is returned with the
                // error text in saiMensagem.
                return newInNumero;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
            }
        }

        /// <summary>
        /// Gives the next free number. ISNULL makes an empty table give 0 + 1 = 1, and a maximum of
        /// 7 gives 8.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inNumero),0) from tbArtigos_Caracteristicas")) + 1;
        }

        /// <summary>
        /// Returns true with a success message when the statement runs, or false with the error
        /// text when it throws.
        /// </summary>
        public bool ApagaRegisto(int inNumero, out string saiMensagem)
        {
            string sbQry = "DELETE FROM tbArtigos_Caracteristicas WHERE inNumero = @inNumero";

            List<Connection.ParametrosSql> parms = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@inNumero", inNumero),
            };

            try
            {
                coneccao.SetExecuta(sbQry, parms);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }


    }
}
