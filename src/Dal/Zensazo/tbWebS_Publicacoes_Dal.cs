/*
 * Reads and updates rows of tbWebS_Publicacoes through one Connection that is opened for the
 * database name given to the constructor. Both reads use the same column list plus a correlated
 * subquery that counts the linked rows in tbWebS_PublicacoesArtigos as NrArtigos, and map each
 * DataRow to a tbWebS_Publicacoes_Model. The update sends every column as a named parameter. It
 * reports success or failure through a bool and an out message instead of throwing.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using static Dal.Connection;
using System.Data.SqlClient;
using System.Web.UI;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWebS_Publicacoes_Dal
    {
        /// <summary>
        /// Every query in the class goes through this one connection, which is created once per
        /// instance in the constructor.
        /// </summary>
        private Connection coneccao;

        public tbWebS_Publicacoes_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve o registo
        /// </summary>
        public tbWebS_Publicacoes_Model DevolveRegisto(int id)
        {

            // The id is an int formatted straight into the WHERE clause, so the text can only hold
            // a number. NrArtigos is 0 when the publication has no linked articles.
            string sql = "SELECT " +
                    "      inCodigo," +
                    "      inProtocolo," +
                    "      teDescricao," +
                    "      moPercentagem," +
                    "      dhData," +
                    "      teUtilizador," +
                    "     ( select count(*)" +
                    "       from tbWebS_PublicacoesArtigos" +
                    "       where tbWebS_PublicacoesArtigos.inPublicacao=tbWebS_Publicacoes.inCodigo" +
                    "     ) 'NrArtigos'" +
                    "  FROM tbWebS_Publicacoes " +
                    string.Format(" WHERE inCodigo={0}", id);


            // Returns the first mapped row, or null when no row has that code.
            return (from DataRow tabela in coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                    select new tbWebS_Publicacoes_Model(tabela)
                       ).FirstOrDefault();



        }

        /// <summary>
        /// Devolve os registos
        /// </summary>
        public List<tbWebS_Publicacoes_Model> DevolveRegistos(int id)
        {

            // Returns every row whose code is above 0, each with its own NrArtigos count. The id
            // argument does not take part in the filter.
            String sql = "SELECT " +
                "      inCodigo," +
                "      inProtocolo," +
                "      teDescricao," +
                "      moPercentagem," +
                "      dhData," +
                "      teUtilizador," +
                "    ( select count(*)" +
                "       from tbWebS_PublicacoesArtigos" +
                "       where tbWebS_PublicacoesArtigos.inPublicacao=tbWebS_Publicacoes.inCodigo" +
                "     ) 'NrArtigos'" +
                "  FROM tbWebS_Publicacoes " +
                " WHERE inCodigo>0";

            return (from DataRow tabela in coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                    select new tbWebS_Publicacoes_Model(tabela)).ToList();



        }



        /// <summary>
        /// Atualiza o registo na tabela tbWebS_Publicacoes
        /// </summary>
        public bool AtualizaRegisto(tbWebS_Publicacoes_Model model, out string saiMensagem)
        {
            // Both the success path and the catch overwrite this value, so callers only ever see
            // "OK" or a message starting with "Erro - ".
            saiMensagem = "0";

            StringBuilder sql = new StringBuilder();

            sql.Append("UPDATE tbWebS_Publicacoes");
            sql.Append(" SET");
            sql.Append("		    inProtocolo = @inProtocolo");
            sql.Append("		    ,teDescricao = @teDescricao");
            sql.Append("		    ,moPercentagem = @moPercentagem");
            sql.Append("		    ,dhData = @dhData");
            sql.Append("		    ,teUtilizador = @teUtilizador");
            sql.Append(" WHERE");
            sql.Append("		     inCodigo = @inCodigo ");

            // Parameter names must match the @ placeholders in the statement text above. The two
            // integer columns are passed as their string form.
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", model.inCodigo.ToString()));
            parametros.Add(new ParametrosSql("@inProtocolo", model.inProtocolo.ToString()));
            parametros.Add(new ParametrosSql("@teDescricao", model.teDescricao));
            parametros.Add(new ParametrosSql("@moPercentagem", model.moPercentagem));
            parametros.Add(new ParametrosSql("@dhData", model.dhData));
            parametros.Add(new ParametrosSql("@teUtilizador", model.teUtilizador));

            // Any exception from the execution is caught and turned into false plus the exception
            // message, so callers have to check the return value.
            try
            {
                coneccao.SetExecuta(sql.ToString(), parametros);

                saiMensagem = "OK";

                return true;
            }
            catch (Exception e)
            {

                saiMensagem = "Erro - " + e.Message;

                return false;

            }
        }





    }
}
