/*
 * Reads, inserts and deletes rows of tbDossier_Conteudo. Reads load SQL from a file and swap each
 * of four marker tokens for an AND clause or for nothing, binding a parameter only for each filter
 * in use. Inserts compute both inCodigo and inProgenitor as the table's highest value plus one,
 * under a static lock shared by all instances. They then run the INSERT and a stored procedure
 * call as one batch. Insert and delete catch database exceptions and report them through an out
 * message.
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
    public class tbDossier_Conteudo_Dal
    {
        private Connection coneccao;
        /// <summary>
        /// Shared by every instance. NovoDossier_Conteudo holds it while reading both maxima and
        /// inserting, so concurrent calls in this process don't take the same values.
        /// </summary>
        private static readonly object bloqueioNovo = new object();

        public tbDossier_Conteudo_Dal(string bd)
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

        public List<tbDossier_Conteudo_Model> DevolveRegistos(int inCodigo, int inDossier, int inParte, string teOrigem, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParamSql = new List<Connection.ParametrosSql>();
			
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(QueryPrincipal(ficheiro));
            // Every marker is replaced one way or the other. A token left in place would reach the
            // server as a parameter with no value bound.
            if (inCodigo > 0)
            {
                strSql.Replace("@inCodigo", " AND tbDossier_Conteudo.inCodigo = @inCodigo");
                listaParamSql.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
                strSql.Replace("@inCodigo", "");

            if (inDossier > 0)
            {
                strSql.Replace("@inDossier", " AND tbDossier_Conteudo.inDossier = @inDossier");
                listaParamSql.Add(new Connection.ParametrosSql("@inDossier", inDossier));
            }
            else
                strSql.Replace("@inDossier", "");

            if (inParte > 0)
            {
                strSql.Replace("@inParte", " AND tbDossier_Conteudo.inParte = @inParte");
                listaParamSql.Add(new Connection.ParametrosSql("@inParte", inParte));
            }
            else
                strSql.Replace("@inParte", "");

            if (!string.IsNullOrEmpty(teOrigem))
            {
                strSql.Replace("@teOrigem", " AND tbDossier_Conteudo.teOrigem = @teOrigem");
                listaParamSql.Add(new Connection.ParametrosSql("@teOrigem", teOrigem));
            }
            else
                strSql.Replace("@teOrigem", "");

            // Rows of the first result table become tbDossier_Conteudo_Model objects, in whatever
            // order the file's SQL returns them.
            return coneccao.GetRegistos(strSql.ToString(), listaParamSql).Tables[0].AsEnumerable().Select(tabela => new tbDossier_Conteudo_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns the new inCodigo with saiMensagem OK, or 0 with the exception text when the
        /// execution throws.
        /// </summary>
        public int NovoDossier_Conteudo(tbDossier_Conteudo_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            lock (bloqueioNovo)
            {
            var inCodigo = GetMaxInCodigo();
            // inProgenitor is not taken from modelo. Each new row gets one more than the highest
            // inProgenitor in the whole table, read inside the same lock. Example: a highest
            // inCodigo of 10 and a highest inProgenitor of 4 give a row with 11 and 5.
            var inProgenitor = GetMaxInProgenitor();
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO tbDossier_Conteudo");
            sql.Append("      (");
            sql.Append("          inCodigo");
            sql.Append("		    ,inDossier");
            sql.Append("		    ,teTipo");
            sql.Append("		    ,teChave");
            sql.Append("		    ,teDesignacao");
            sql.Append("		    ,inProgenitor");
            sql.Append("		    ,teGrupo");
            sql.Append("		    ,teOrigem");
            sql.Append("		    ,inParte");
            sql.Append("		)");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("             @inCodigo");
            sql.Append("		    ,@inDossier");
            sql.Append("		    ,@teTipo");
            sql.Append("		    ,@teChave");
            sql.Append("		    ,@teDesignacao");
            sql.Append("		    ,@inProgenitor");
            sql.Append("		    ,@teGrupo");
            sql.Append("		    ,@teOrigem");
            sql.Append("		    ,@inParte");
            sql.Append("         )");
            // Runs after the INSERT in the same batch, with the table name as its argument.
            sql.Append("EXEC WebTrataCamposNulls 'tbDossier_Conteudo'");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql> { 
                                                                                                 new Connection.ParametrosSql("@inCodigo", inCodigo)
                                                                                                ,new Connection.ParametrosSql("@inDossier", modelo.inDossier)
                                                                                                ,new Connection.ParametrosSql("@teTipo", modelo.teTipo)
                                                                                                ,new Connection.ParametrosSql("@teChave", modelo.teChave)
                                                                                                ,new Connection.ParametrosSql("@teDesignacao", modelo.teDesignacao)
                                                                                                ,new Connection.ParametrosSql("@inProgenitor", inProgenitor)
                                                                                                ,new Connection.ParametrosSql("@teGrupo", modelo.teGrupo)
                                                                                                ,new Connection.ParametrosSql("@teOrigem", modelo.teOrigem)
                                                                                                ,new Connection.ParametrosSql("@inParte", modelo.inParte) };

            try
            {
                coneccao.SetExecuta(sql.ToString(), parametros);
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
        /// Deletes the row with the given inCodigo. True means SetExecuta returned without an
        /// exception. No affected-row count is read here.
        /// </summary>
        public bool Apaga_Dossier_Conteudo(int inCodigo, out string saiMensagem)
        {
            var query = "DELETE FROM tbDossier_Conteudo WHERE inCodigo = @inCodigo";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@inCodigo", inCodigo.ToString()) };

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Highest inCodigo plus one, so an empty table gives 0 + 1 = 1. It is called only inside
        /// the lock in NovoDossier_Conteudo.
        /// </summary>
        private int GetMaxInCodigo()
        {
            var sql = "SELECT ISNULL(MAX(inCodigo),0) from tbDossier_Conteudo";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }

        /// <summary>
        /// Same pattern over InProgenitor: ISNULL turns an empty table into 0, so the first value
        /// is 1.
        /// </summary>
        private int GetMaxInProgenitor()
        {
            var sql = "SELECT ISNULL(MAX(InProgenitor),0) from tbDossier_Conteudo";
            return int.Parse(coneccao.GetValor(sql)) + 1;
        }
    }
}
