/*
 * Lists, looks up, adds and deletes parts tied to a vehicle registration in tbViaturas_Pecas.
 * Listed parts are joined to their tbArtigos row for stock and a second reference. Every call goes
 * through the Connection built from bd. An addition takes its code from GetMaxInCodigo before
 * inserting, and write methods turn exceptions into an "Erro - " message and a false result.
 */
using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace Dal.Zensazo
{
    public class tbViaturas_Pecas_Dal
    {
        Connection coneccao;

        public tbViaturas_Pecas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        public List<tbViaturas_Pecas_Model> DevolveRegistos(string teMatricula, int inArtigo)
        {
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            // The inner join drops any part whose inArtigo has no tbArtigos row with that
            // inNumero. The inCodigo > 0 condition gives the WHERE a base, so each optional filter
            // below can start with AND.
            string query = "select        tbViaturas_Pecas.inCodigo,       tbViaturas_Pecas.teMatricula,       tbViaturas_Pecas.inArtigo," +
                "       tbViaturas_Pecas.teReferencia,       tbViaturas_Pecas.teReferencia,       tbViaturas_Pecas.teDescricao,       tbViaturas_Pecas.teObservacao,\t    tbArtigos.nuStock_Real," +
                "       tbArtigos.teReferencia_Segunda    from tbViaturas_Pecas       inner join tbArtigos on inArtigo=tbArtigos.inNumero   where inCodigo > 0 ";

            if (!string.IsNullOrEmpty(teMatricula))
            {
                query = query + "  AND teMatricula=@teMatricula ";
                parametros.Add(new ParametrosSql("@teMatricula", teMatricula));
            }
            if (inArtigo > 0)
            {
                // An inArtigo of 0 or less adds no filter; a positive value is written into the
                // SQL as a number.
                query = query + string.Format(" AND inArtigo = {0}", inArtigo);
            }

            var lista = coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable()
                        .Select(tabela => new tbViaturas_Pecas_Model(tabela)).ToList();

            return lista;
        }

        /// <summary>
        /// Returns the first part matching both the registration and the article, or null when none
        /// does. A null teMatricula is sent as an empty string, so it matches only rows whose
        /// teMatricula is empty.
        /// </summary>
        public tbViaturas_Pecas_Model DevolveRegisto(string teMatricula, int inArtigo)
        {
            string query = "select        tbViaturas_Pecas.inCodigo,       tbViaturas_Pecas.teMatricula,       tbViaturas_Pecas.inArtigo," +
                "       tbViaturas_Pecas.teReferencia,       tbViaturas_Pecas.teReferencia,       tbViaturas_Pecas.teDescricao,       tbViaturas_Pecas.teObservacao,\t    tbArtigos.nuStock_Real," +
                "       tbArtigos.teReferencia_Segunda    from tbViaturas_Pecas       inner join tbArtigos on inArtigo=tbArtigos.inNumero " +
                $"  where teMatricula=@teMatricula AND inArtigo={inArtigo} ";

            List<ParametrosSql> parametros = new List<ParametrosSql>()
            {
                new ParametrosSql("@teMatricula", teMatricula ?? "")
            };

            var lista = coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable()
                        .Select(tabela => new tbViaturas_Pecas_Model(tabela)).FirstOrDefault();

            return lista;
        }

        public bool AdicionaRegisto(tbViaturas_Pecas_Model modelo, out string saiMensagem, out int saiId)
        {
            // saiId is set before the insert, so on failure it still holds the computed code even
            // though false is returned.
            saiId = GetMaxInCodigo();

            // With no column list, the values must follow the table's column order; the last
            // column always receives an empty string.
            string query = "INSERT INTO tbViaturas_Pecas " +
                $" VALUES ({saiId},@teMatricula,{modelo.inArtigo},@teReferencia,@teDescricao,'')";

            List<ParametrosSql> parametros = new List<ParametrosSql>()
            {
                new ParametrosSql("@teMatricula", modelo.teMatricula ?? ""),
                new ParametrosSql("@teReferencia", modelo.teReferencia ?? ""),
                new ParametrosSql("@teDescricao", modelo.teDescricao ?? "")
            };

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

        public Boolean ApagaRegisto(int id, out string saiMensagem)
        {
            // id is an int, so it is joined straight into the statement and run through the
            // SetExecuta overload that takes no parameters.
            string query = "DELETE FROM tbViaturas_Pecas WHERE inCodigo=" + id;

            try
            {
                coneccao.SetExecuta(query.ToString());
                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }

        private int GetMaxInCodigo()
        {
            // An empty table gives 0 from ISNULL, so the first part gets code 1.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbViaturas_Pecas")) + 1;
        }
    }
}
