/*
 * Reads and writes rows of tbWeb_Promocoes_Conteudo, each holding a path (teCaminho) that belongs
 * to a promotion. A row is identified by inCodigo together with inPromocao: GetMaxInCodigo numbers
 * codes within one promotion, and update and delete both match on the pair. DevolveRegistos fills
 * a SQL template from ficheiro with optional filters and maps the rows to
 * tbWeb_Promocoes_Conteudo_Model, while the write methods report through saiMensagem instead of
 * throwing.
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
    public class tbWeb_Promocoes_Conteudo_Dal
    {
        /// <summary>
        /// A Connection built once in the constructor from bd and used by every call.
        /// </summary>
        Connection coneccao;
        public tbWeb_Promocoes_Conteudo_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();
            return query.ToString();
        }

        /// <summary>
        /// A filter applies only when its argument is above zero, so 0, 0 returns every row the
        /// template selects; there is no paging or count.
        /// </summary>
        public List<Model.Zensazo.tbWeb_Promocoes_Conteudo_Model> DevolveRegistos(int inCodigo, int inPromocao, String ficheiro)
        {
            String queryAux = "";
            List<Connection.ParametrosSql> listparm = new List<ParametrosSql>();
            String query = QueryPrincipal(ficheiro);

            // An active filter appends an AND condition to queryAux, puts it in place of its
            // placeholder and binds the value; otherwise the placeholder is blanked.
            if ( inCodigo > 0)
            {
                queryAux += "   AND tbWeb_Promocoes_Conteudo.inCodigo= @inCodigo ";
                query = query.Replace("@inCodigo", queryAux);
                listparm.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                query = query.Replace("@inCodigo", "");
            }

            if ( inPromocao > 0)
            {
                queryAux += "   AND tbWeb_Promocoes_Conteudo.inPromocao= @inPromocao ";
                query = query.Replace("@inPromocao", queryAux);
                listparm.Add(new ParametrosSql("@inPromocao", inPromocao));
            }
            else
            {
                query = query.Replace("@inPromocao", "");
            }

            return coneccao.GetRegistos(query, listparm).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbWeb_Promocoes_Conteudo_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Inserts a path for model.inPromocao under the next code within that promotion and
        /// returns the code, or returns 0 with the error text on failure.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Promocoes_Conteudo_Model model, out String saiMensagem)
        {
            // Codes restart per promotion: if promotion 7 already has codes 1 and 2, the new row
            // gets 3, while a promotion with no rows gets 1.
            int maxCodigo = GetMaxInCodigo(model.inPromocao);
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO tbWeb_Promocoes_Conteudo");
            query.Append(" (");
            query.Append("          inCodigo");
            query.Append("          ,inPromocao");
            query.Append(" \t\t    ,teCaminho");
            query.Append(" )");
            query.Append(" VALUES");
            query.Append(" (");
            query.Append(" \t\t        @inCodigo");
            query.Append(" \t\t       ,@inPromocao");
            query.Append(" \t\t       ,@teCaminho");
            query.Append(" )");
            query.Append("EXEC WebTrataCamposNulls 'tbWeb_Promocoes_Conteudo'");

            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>();
            listaPar.Add(new Connection.ParametrosSql("@inCodigo", maxCodigo.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@inPromocao", model.inPromocao.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@teCaminho", model.teCaminho));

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
        /// Rewrites only teCaminho for the row matching both inCodigo and inPromocao, since the
        /// same inCodigo can appear under several promotions.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_Promocoes_Conteudo_Model model, out String saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWeb_Promocoes_Conteudo");
            query.Append(" SET");
            query.Append("\t\t    teCaminho = @teCaminho");
            query.Append(" WHERE");
            query.Append("\t\t     inCodigo = @inCodigo ");
            query.Append("\t\t     AND inPromocao = @inPromocao ");

            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>();
            listaPar.Add(new Connection.ParametrosSql("@inCodigo", model.inCodigo.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@inPromocao", model.inPromocao.ToString()));
            listaPar.Add(new Connection.ParametrosSql("@teCaminho", model.teCaminho));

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
        /// Needs both keys for the same reason; true means SetExecuta did not throw, even if no row
        /// matched.
        /// </summary>
        public Boolean ApagaRegisto(int inCodigo, int inPromocao, out String saiMensagem)
        {
            String query = "DELETE FROM tbWeb_Promocoes_Conteudo WHERE inCodigo = @inCodigo AND inPromocao = @inPromocao";

            List<Connection.ParametrosSql> listaPar = new List<Connection.ParametrosSql>() {
                    new Connection.ParametrosSql("@inCodigo", inCodigo),
                    new Connection.ParametrosSql("@inPromocao", inPromocao)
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
        /// The promotion id is written into the SQL as an integer literal; ISNULL maps a promotion
        /// with no rows to 0, which gives the code 1.
        /// </summary>
        private int GetMaxInCodigo(int inPromocao)
        {
            return int.Parse(coneccao.GetValor($"SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Promocoes_Conteudo where inPromocao = {inPromocao}")) + 1;
        }
    }
}
