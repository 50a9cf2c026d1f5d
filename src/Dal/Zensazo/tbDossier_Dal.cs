/*
 * Reads and inserts rows of tbDossier. DevolveRegistos loads SQL from a file and swaps four marker
 * tokens for AND clauses or removes them, binding parameters only for active filters.
 * AdicionaRegisto takes the next inCodigo as the highest existing one plus one, under a static
 * lock shared by all instances. It sends the date as formatted text and runs a stored procedure in
 * the same batch as the INSERT.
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
    public class tbDossier_Dal
    {
        private Connection coneccao;
        /// <summary>
        /// Static, so every instance shares it. It keeps the code lookup and insert of concurrent
        /// calls in this process from interleaving.
        /// </summary>
        private static readonly object bloqueioInCodigo = new object();

        public tbDossier_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader re = new StreamReader(ficheiro);
            sql.Append(re.ReadToEnd());
            re.Close();
            return sql.ToString();
        }

        public List<tbDossier_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inDocumento_Numero, string teMatricula, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParamSql = new List<Connection.ParametrosSql>();
			
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(QueryPrincipal(ficheiro));
            if (inCodigo > 0)
            {
                strSql.Replace("@inCodigo", " AND tbDossier.inCodigo = @inCodigo");
                listaParamSql.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
                strSql.Replace("@inCodigo", "");

            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                strSql.Replace("@teDocumento_Tipo", " AND tbDossier.teDocumento_Tipo = @teDocumento_Tipo");
                listaParamSql.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
                strSql.Replace("@teDocumento_Tipo", "");

            if (inDocumento_Numero > 0)
            {
                strSql.Replace("@inDocumento_Numero", " AND tbDossier.inDocumento_Numero = @inDocumento_Numero");
                listaParamSql.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            }
            else
                strSql.Replace("@inDocumento_Numero", "");

            if (!string.IsNullOrEmpty(teMatricula))
            {
                strSql.Replace("@teMatricula", " AND tbDossier.teMatricula = @teMatricula");
                listaParamSql.Add(new Connection.ParametrosSql("@teMatricula", teMatricula));
            }
            else
                strSql.Replace("@teMatricula", "");

            // The first result table is read, and each DataRow becomes a tbDossier_Model.
            return coneccao.GetRegistos(strSql.ToString(), listaParamSql).Tables[0].AsEnumerable().Select(tabela => new tbDossier_Model(tabela)).ToList();
        }
        /// <summary>
        /// Returns the new code with OK, or 0 with the error text when the execution throws.
        /// saiMensagem is assigned on both paths, so it needs no default.
        /// </summary>
        public int AdicionaRegisto(tbDossier_Model modelo, out string saiMensagem)
        {
            lock (bloqueioInCodigo)
            {
            // Example: a highest inCodigo of 41 gives 42. The lookup and the insert below both run
            // inside the lock.
            var inCodigo = GetMaxInCodigo();
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO tbDossier");
            sql.Append("      (");
            sql.Append("           [inCodigo]");
            sql.Append("		    ,[teMatricula]");
            sql.Append("          ,[dhData]");
            sql.Append("		    ,[teDocumento_Tipo]");
            sql.Append("		    ,[inDocumento_Numero]");
            sql.Append("		)");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("		        @inCodigo");
            sql.Append("		       ,@teMatricula");
            sql.Append("		       ,@dhData");
            sql.Append("             ,@teDocumento_Tipo");
            sql.Append("             ,@inDocumento_Numero");
            sql.Append("         )");
            sql.Append("EXEC WebTrataCamposNulls 'tbDossier'");
            // dhData is sent as text in year-month-day hour:minute:second form, so any fraction of
            // a second in the model's value is not passed on.
            List<Connection.ParametrosSql> lisPar = new List<Connection.ParametrosSql> {    new Connection.ParametrosSql("@inCodigo", inCodigo.ToString())
                                                                                         ,new Connection.ParametrosSql("@teMatricula", modelo.teMatricula)
                                                                                         ,new Connection.ParametrosSql("@dhData", modelo.dhData.ToString("yyyy-MM-dd HH:mm:ss"))
                                                                                         ,new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo)
                                                                                         ,new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString())
                                                                                         };
            // Only the execution is guarded. An exception from GetMaxInCodigo leaves the method
            // without setting saiMensagem to an Erro message.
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
        /// Highest inCodigo plus one, with ISNULL making the first code on an empty table 1. It is
        /// called only inside the lock in AdicionaRegisto.
        /// </summary>
        private int GetMaxInCodigo()
        {
            var sql = "SELECT ISNULL(MAX(inCodigo),0) from tbDossier";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }

    }
}
