/*
 * Reads and writes rows of tbWeb_Promocoes_Conteudo, which hold file paths attached to a
 * promotion, keyed by the pair inCodigo and inPromocao. Reads load a SQL template from a file and
 * turn its @inCodigo and @inPromocao markers into optional filter clauses. Writes pass parameter
 * lists to the Connection created in the constructor. Inserts number each new row one above the
 * highest inCodigo stored for the same promotion. Every write reports its outcome through an out
 * message instead of letting the exception escape.
 */
using Model.PortalOficinasV2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.PortalOficinasV2
{
    public class PromocoesConteudoDal
    {
        /// <summary>
        /// Connection built from bd in the constructor and shared by every query of the instance.
        /// </summary>
        private Connection coneccao;

        public PromocoesConteudoDal(String bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at path ficheiro, which DevolveRegistos uses as its
        /// base SQL.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sSql = new StringBuilder();
            System.IO.StreamReader objReader = new System.IO.StreamReader(ficheiro);
            sSql.Append(objReader.ReadToEnd());
            objReader.Close();

            return (sSql.ToString());
        }


        /// <summary>
        /// Loads the template and fills its two markers. A key above 0 replaces its marker with an
        /// AND clause and adds the matching parameter; 0 or less removes the marker, so no filter
        /// is applied for that key.
        /// </summary>
        public List<PromocoesConteudoModel> DevolveRegistos(int inCodigo, int inPromocao, string ficheiro)
        {
            string @where = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            string myLSQL = QueryPrincipal(ficheiro);

            if (inCodigo > 0)
            {
                // @where accumulates. When both keys are above 0, the text placed at the
                // @inPromocao marker carries both AND clauses.
                @where = @where + "   AND tbWeb_Promocoes_Conteudo.inCodigo= @inCodigo ";
                myLSQL = myLSQL.Replace("@inCodigo", @where);
                parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
                myLSQL = myLSQL.Replace("@inCodigo", "");


            if (inPromocao > 0)
            {
                @where = @where + "   AND tbWeb_Promocoes_Conteudo.inPromocao= @inPromocao ";
                myLSQL = myLSQL.Replace("@inPromocao", @where);
                parametros.Add(new Connection.ParametrosSql("@inPromocao", inPromocao));
            }
            else
                myLSQL = myLSQL.Replace("@inPromocao", "");


            // Runs the patched SQL with the collected parameters and reads the first result table.
            DataTable registos = coneccao.GetRegistos(myLSQL, parametros).Tables[0];

            // Builds one PromocoesConteudoModel from each DataRow of that table.
            var registosEncontrados =
                from tabela in registos.AsEnumerable()
                select new PromocoesConteudoModel(tabela);

            return registosEncontrados.ToList();

        }


        /// <summary>
        /// Inserts a row under the next free inCodigo for model.inPromocao and returns that code.
        /// On failure it returns 0, with the error text in saiMensagem. Example: if the promotion
        /// already holds codes 1 and 3, the new row gets 4.
        /// </summary>
        public int AdicionaRegisto(PromocoesConteudoModel model, out string saiMensagem)
        {
            int _inCodigo = GetMaxInCodigo(model.inPromocao);

            StringBuilder sSql = new StringBuilder();

            sSql.Append(" INSERT INTO tbWeb_Promocoes_Conteudo");
            sSql.Append(" (");
            sSql.Append("          inCodigo");
            sSql.Append("          ,inPromocao");
            sSql.Append(" 		    ,teCaminho");
            sSql.Append(" )");
            sSql.Append(" VALUES");
            sSql.Append(" (");
            sSql.Append(" 		        @inCodigo");
            sSql.Append(" 		       ,@inPromocao");
            sSql.Append(" 		       ,@teCaminho");
            sSql.Append(" )");
            // Runs WebTrataCamposNulls on the table in the same batch, right after the insert.
            sSql.Append("EXEC WebTrataCamposNulls 'tbWeb_Promocoes_Conteudo'");


            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // The codes are passed as their ToString() text here, while ApagaRegisto passes them
            // as ints.
            parametros.Add(new Connection.ParametrosSql("@inCodigo", _inCodigo.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inPromocao", model.inPromocao.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teCaminho", model.teCaminho));

            int resultado;

            try
            {
                coneccao.SetExecuta(sSql.ToString(), parametros);
                saiMensagem = "OK";
                resultado = _inCodigo;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                resultado = 0;
            }

            return resultado;

        }

        /// <summary>
        /// Updates only teCaminho on the row matching both keys. It returns true and "OK" whenever
        /// the statement runs without an exception, even if no row matched.
        /// </summary>
        public bool AtualizaRegisto(PromocoesConteudoModel model, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder sSql = new StringBuilder();

            sSql.Append("UPDATE tbWeb_Promocoes_Conteudo");
            sSql.Append(" SET");
            sSql.Append("		    teCaminho = @teCaminho");
            sSql.Append(" WHERE");
            sSql.Append("		     inCodigo = @inCodigo ");
            sSql.Append("		     AND inPromocao = @inPromocao ");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@inCodigo", model.inCodigo.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inPromocao", model.inPromocao.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teCaminho", model.teCaminho));

            try
            {
                coneccao.SetExecuta(sSql.ToString(), parametros);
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
        /// Deletes the row matching both keys. Success means the statement ran without an
        /// exception, not that a row existed.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, int inPromocao, out string saiMensagem)
        {
            string strSQL = "DELETE FROM tbWeb_Promocoes_Conteudo" +
                                 " WHERE inCodigo = @inCodigo" +
                                    " AND inPromocao = @inPromocao";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            parametros.Add(new Connection.ParametrosSql("@inPromocao", inPromocao));

            try
            {
                coneccao.SetExecuta(strSQL.ToString(), parametros);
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
        /// Next code within one promotion is MAX(inCodigo) for that inPromocao plus one. ISNULL
        /// makes the first content row of a promotion get 1.
        /// </summary>
        private int GetMaxInCodigo(int inPromocao)
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Promocoes_Conteudo where inPromocao = " + inPromocao)) + 1;
        }
    }
}
