/*
 * Reads and inserts rows of tbContactos on the database named by the constructor argument. Reads
 * start from SQL text loaded from a file, whose marker tokens are either swapped for filter
 * clauses or removed. The resulting rows become tbContactos_Model objects. An insert takes the
 * next code as the table's highest inCodigo plus one, then sends the INSERT and a stored procedure
 * call to the server as one batch. A static lock shared by every instance keeps one call's code
 * lookup and insert from interleaving with another call in the same process.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Model.Zensazo;
using Model;

namespace Dal.Zensazo
{
    public class tbContactos_Dal
    {
        /// <summary>
        /// One Connection per instance, built from the constructor argument and used by every query
        /// this class runs.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// Static, so all instances share it. NovoContacto holds it from reading the highest code
        /// until the insert finishes, so two calls in this process cannot both pick the same next
        /// code.
        /// </summary>
        private static readonly object bloqueioCodigo = new object();

        public tbContactos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the given file. A missing or unreadable path throws here,
        /// before any database work.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader re = new StreamReader(ficheiro);
            sql.Append(re.ReadToEnd());
            re.Close();
            return sql.ToString();
        }

        /// <summary>
        /// Filters on teNome through Connection.QueryBuilder and optionally on inCliente, and
        /// returns rows ordered by inCodigo. A null or non-positive inCliente leaves the client
        /// filter out, because a lifted comparison with null is false.
        /// </summary>
        public List<tbContactos_Model> DevolveRegistos(string teNome, int? inCliente, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParamSql = new List<Connection.ParametrosSql>();

            string strSql = QueryPrincipal(ficheiro);
            // Each entry pairs a key string with a value for QueryBuilder, and the key is passed
            // exactly as written.
            List<(string, object)> ListaPropriedadesUtilizar = new List<(string, object)> { ("teNome|CONTIDA", teNome) };
            // QueryBuilder may rewrite strSql through ref and returns the parameter list. The
            // client parameter below must be added to this same list.
            listaParamSql = coneccao.QueryBuilder("tbContactos", ListaPropriedadesUtilizar, ref strSql);
            string sqlCliente = "";
            // Example: inCliente 12 turns the @inCliente marker into an AND clause that reuses
            // @inCliente as a real parameter with value 12. Replace does not rescan its own
            // output, so the inserted name is not replaced again.
            if (inCliente > 0)
            {
                sqlCliente = "   AND tbContactos.inCliente = @inCliente ";
                strSql = strSql.Replace("@inCliente", sqlCliente);
                listaParamSql.Add(new Connection.ParametrosSql("@inCliente", inCliente.ToString()));
            }
            else
                strSql = strSql.Replace("@inCliente", "");

            // Appended after all substitution, so the SQL in the file must end at a point where an
            // ORDER BY clause is valid.
            strSql += " ORDER BY tbContactos.inCodigo ";
            // Only the first result table is read, and each DataRow is handed to the
            // tbContactos_Model constructor.
            return coneccao.GetRegistos(strSql, listaParamSql).Tables[0].AsEnumerable().Select(tabela => new tbContactos_Model(tabela)).ToList();
        }

        /// <summary>
        /// On success, returns the new code with saiMensagem set to OK. On an exception from the
        /// execution, returns 0 with the error text in saiMensagem. An empty table yields code 1,
        /// so 0 is never a code produced here from an empty table.
        /// </summary>
        public int NovoContacto(tbContactos_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            lock (bloqueioCodigo)
            {
            // Example: if the highest inCodigo is 41 the new row gets 42, and on an empty table it
            // gets 1. This read and the insert below happen inside the same lock.
            var inCodigo = GetMaxInCodigo();
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO tbContactos");
            sql.Append("      (");
            sql.Append("          inCodigo");
            sql.Append("		    ,teNome");
            sql.Append("		    ,teSegundo_Nome");
            sql.Append("		    ,teMorada");
            sql.Append("          ,teContribuinte");
            sql.Append("          ,teTelefone");
            sql.Append("          ,teFax");
            sql.Append("		    ,teMail");
            sql.Append("		    ,teSite");
            sql.Append("		    ,byZona");
            sql.Append("		    ,bySubZona");
            sql.Append("		    ,teCategoria");
            sql.Append("		    ,byVendedor");
            sql.Append("		    ,meObservacoes");
            sql.Append("		    ,teContacto");
            sql.Append("		    ,teNIB");
            sql.Append("		    ,inLocalidade");
            sql.Append("		    ,inCodigo_Postal");
            sql.Append("		    ,inActividade");
            sql.Append("		    ,loInactivo");
            sql.Append("		    ,teSMS");
            sql.Append("		    ,byContacto_Preferencial");
            sql.Append("		    ,inGestor");
            sql.Append("		    ,inCliente");
            sql.Append("		    ,dhData_Nascimento");
            sql.Append("		    ,teFuncao");
            sql.Append("		    ,loPrincipal");
            sql.Append("		    ,loAlterado");
            sql.Append("		)");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("		        @inCodigo");
            sql.Append("		       ,@teNome");
            sql.Append("             ,@teSegundo_Nome");
            sql.Append("             ,@teMorada");
            sql.Append("		       ,@teContribuinte");
            sql.Append("		       ,@teTelefone");
            sql.Append("		       ,@teFax");
            sql.Append("		       ,@teMail");
            sql.Append("		       ,@teSite");
            sql.Append("		       ,@byZona");
            sql.Append("		       ,@bySubZona");
            sql.Append("		       ,@teCategoria");
            sql.Append("		       ,@byVendedor");
            sql.Append("		       ,@meObservacoes");
            sql.Append("		       ,@teContacto");
            sql.Append("		       ,@teNIB");
            sql.Append("		       ,@inLocalidade");
            sql.Append("		       ,@inCodigo_Postal");
            sql.Append("		       ,@inActividade");
            sql.Append("		       ,@loInactivo");
            sql.Append("		       ,@teSMS");
            sql.Append("		       ,@byContacto_Preferencial");
            sql.Append("		       ,@inGestor");
            sql.Append("		       ,@inCliente");
            sql.Append("		       ,@dhData_Nascimento");
            sql.Append("		       ,@teFuncao");
            sql.Append("		       ,@loPrincipal");
            sql.Append("		       ,@loAlterado");
            sql.Append("         )");
            // Sent to the server in the same batch as the INSERT and run after it, with the table
            // name as its only argument.
            sql.Append("EXEC WebTrataCamposNulls 'tbContactos'");
            // Every @name in the VALUES list needs a matching entry here. Most values are bound as
            // text through ToString. dhData_Nascimento is cast to object, so the object-taking
            // constructor binds it instead of a string.
            List<Connection.ParametrosSql> lisPar = new List<Connection.ParametrosSql> {    new Connection.ParametrosSql("@inCodigo", inCodigo.ToString())
                                                                                         ,new Connection.ParametrosSql("@teNome", modelo.teNome)
                                                                                         ,new Connection.ParametrosSql("@teSegundo_Nome", modelo.teSegundo_Nome)
                                                                                         ,new Connection.ParametrosSql("@teMorada", modelo.teMorada)
                                                                                         ,new Connection.ParametrosSql("@teContribuinte", modelo.teContribuinte)
                                                                                         ,new Connection.ParametrosSql("@teTelefone", modelo.teTelefone)
                                                                                         ,new Connection.ParametrosSql("@teFax", modelo.teFax)
                                                                                         ,new Connection.ParametrosSql("@teMail", modelo.teMail)
                                                                                         ,new Connection.ParametrosSql("@teSite", modelo.teSite)
                                                                                         ,new Connection.ParametrosSql("@byZona", modelo.byZona.ToString())
                                                                                         ,new Connection.ParametrosSql("@bySubZona", modelo.bySubZona.ToString())
                                                                                         ,new Connection.ParametrosSql("@teCategoria", modelo.teCategoria)
                                                                                         ,new Connection.ParametrosSql("@byVendedor", modelo.byVendedor.ToString())
                                                                                         ,new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes)
                                                                                         ,new Connection.ParametrosSql("@teContacto", modelo.teContacto)
                                                                                         ,new Connection.ParametrosSql("@teNIB", modelo.teNIB)
                                                                                         ,new Connection.ParametrosSql("@inLocalidade", modelo.inLocalidade.ToString())
                                                                                         ,new Connection.ParametrosSql("@inCodigo_Postal", modelo.inCodigo_Postal.ToString())
                                                                                         ,new Connection.ParametrosSql("@inActividade", modelo.inActividade.ToString())
                                                                                         ,new Connection.ParametrosSql("@loInactivo", modelo.loInactivo.ToString())
                                                                                         ,new Connection.ParametrosSql("@teSMS", modelo.teSMS)
                                                                                         ,new Connection.ParametrosSql("@byContacto_Preferencial", modelo.byContacto_Preferencial.ToString())
                                                                                         ,new Connection.ParametrosSql("@inGestor", modelo.inGestor.ToString())
                                                                                         ,new Connection.ParametrosSql("@inCliente", modelo.inCliente.ToString())
                                                                                         ,new Connection.ParametrosSql("@dhData_Nascimento", (object)modelo.dhData_Nascimento)
                                                                                         ,new Connection.ParametrosSql("@teFuncao", modelo.teFuncao)
                                                                                         ,new Connection.ParametrosSql("@loPrincipal", modelo.loPrincipal.ToString())
                                                                                         ,new Connection.ParametrosSql("@loAlterado", modelo.loAlterado.ToString())
                                                                                         };
            // Only the execution is guarded. An exception from GetMaxInCodigo, such as int.Parse
            // rejecting the result, leaves the method without setting an Erro message.
            try
            {
                coneccao.SetExecuta(sql.ToString(), lisPar);
                saiMensagem = "OK";
                return inCodigo;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return 0;
            }
            }
        }
        /// <summary>
        /// Returns one more than the highest inCodigo, with ISNULL turning the empty-table case
        /// into 0 so the result is 1. It runs inside the caller's lock so the value stays unique
        /// among calls in this process.
        /// </summary>
        private int GetMaxInCodigo()
        {
            var sql = "SELECT ISNULL(MAX(inCodigo),0) from tbContactos";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }
		
    }
}
