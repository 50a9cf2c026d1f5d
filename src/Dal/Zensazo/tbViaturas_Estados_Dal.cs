/*
 * Looks up vehicle states: a SQL template is read from a file, its filter tokens are replaced with
 * WHERE fragments or removed, and the resulting rows become tbViaturas_Estados_Model objects. Each
 * instance holds one Connection built from the database name given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Model.Zensazo;
using System.IO;
using static Dal.Connection;

namespace Dal.Zensazo
{
    public class tbViaturas_Estados_Dal
    {
        private Connection coneccao;


        public tbViaturas_Estados_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }


        #region "métodos"   
        /// <summary>
        /// Returns the whole text of the file at the given path, which is the query template that
        /// DevolveRegistos fills in.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();
            StreamReader ficheiroLe = new StreamReader(ficheiro);
            texto.Append(ficheiroLe.ReadToEnd());
            ficheiroLe.Close();
            return texto.ToString();
        }

        /// <summary>
        /// Este método pesquisa e devolve os registos que 
        /// obedecem aos critérios de pesquisa
        /// </summary>
        public List<tbViaturas_Estados_Model> DevolveRegistos(int inCodigo, string teDesignacao,
                                                                string ficheiro)
        {
            string clausulaWhere = "";
            List<ParametrosSql> Param = new List<ParametrosSql>();
            string q = QueryPrincipal(ficheiro);

            // A code of zero or less means no filter, so the template token @inCodigo is replaced
            // by nothing. String.Replace makes a single pass over the text, so the @inCodigo
            // inside the inserted fragment stays in place as the SQL parameter name.
            if (inCodigo > 0)
            {
                clausulaWhere += " AND tbViaturas_Estados.inCodigo = @inCodigo";
                q = q.Replace("@inCodigo", clausulaWhere);
                Param.Add(new ParametrosSql("inCodigo", inCodigo.ToString()));
            }
            else
            {
                q = q.Replace("@inCodigo", "");
            }

            if (!string.IsNullOrWhiteSpace(teDesignacao))
            {
                clausulaWhere += " AND tbViaturas_Estados.teDesignacao like '%' + @teDesignacao + '%'";
                q = q.Replace("@teDesignacao", clausulaWhere);
                Param.Add(new ParametrosSql("@teDesignacao", teDesignacao));
            }
            else
            {
                q = q.Replace("@teDesignacao", "");
            }

            return coneccao.GetRegistos(q, Param).Tables[0].AsEnumerable()
                            .Select(tabela => new tbViaturas_Estados_Model(tabela)).ToList();
        }

        #endregion
    }
}
