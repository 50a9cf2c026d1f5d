/*
 * Lists, grants and removes application/operator pairs in tbWeb_Acessos; each call builds its own
 * parameterized SQL for the shared Connection wrapper. Insert and delete report a bool plus an out
 * message of "OK" or "Erro - " with the exception text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace Dal.Zensazo
{
    public class tbWeb_Acessos_Dal
    {
        private Connection coneccao;

        public tbWeb_Acessos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// The WHERE clause is always present so each optional filter can be appended with AND. A
        /// zero or negative argument drops that filter, so (0, 0) lists every row with inAplicacao
        /// above 0. Rows with inAplicacao of 0 or below are never returned.
        /// </summary>
        public List<Model.Zensazo.tbWeb_Acessos_Model> DevolveRegistos(int byOperador, int inAplicacao)
        {
            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>();
            string sql = "SELECT inAplicacao, byOperador FROM tbWeb_Acessos WHERE inAplicacao>0 ";

            if (byOperador > 0)
            {
                sql += " AND byOperador=@byOperador";
                lstParam.Add(new Connection.ParametrosSql("@byOperador", byOperador));
            }

            if (inAplicacao > 0)
            {
                sql += " AND inAplicacao=@inAplicacao";
                lstParam.Add(new Connection.ParametrosSql("@inAplicacao", inAplicacao));
            }

            return coneccao.GetRegistos(sql, lstParam).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbWeb_Acessos_Model(tabela)).ToList();
        }

        /// <summary>
        /// Adds one application/operator pair; any exception from execution comes back as false
        /// with its message.
        /// </summary>
        public bool InsereRegisto(int inAplicacao, int byOperador, out string saiMensagem)
        {
            string sql = "INSERT INTO tbWeb_Acessos (inAplicacao,byOperador) VALUES (@inAplicacao,@byOperador)";

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@inAplicacao", inAplicacao),
                new Connection.ParametrosSql("@byOperador", byOperador)
            };

            try
            {
                coneccao.SetExecuta(sql.ToString(), lstParam);
                saiMensagem = "OK";

                return true;
            }
            catch (Exception err)
            {
                saiMensagem = "Erro - " + err.Message;
                return false;
            }
        }

        /// <summary>
        /// Removes only the row that matches both the application and the operator; it returns
        /// false with the error text if execution throws.
        /// </summary>
        public bool ApagaRegisto(int inAplicacao, int byOperador, out string saiMensagem)
        {
            string sql = "DELETE FROM tbWeb_Acessos WHERE inAplicacao= @inAplicacao AND byOperador= @byOperador";

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@inAplicacao", inAplicacao),
                new Connection.ParametrosSql("@byOperador", byOperador)
            };

            try
            {
                coneccao.SetExecuta(sql.ToString(), lstParam);
                saiMensagem = "OK";

                return true;
            }
            catch (Exception err)
            {
                saiMensagem = "Erro - " + err.Message;
                return false;
            }
        }


    }
}
