/*
 * Lists, creates, updates and deletes vehicle models in tbWebViaturas_Modelos. DevolveRegistos
 * reads a SQL template file and swaps its @inCodigo, @teDescricao and @inMarca placeholders for
 * filters, with optional OFFSET/FETCH paging through parameters. Inserts take the largest existing
 * code plus 1 as the new code. Each write method catches exceptions from the statement and reports
 * them through an out message and a return value, either 0 or false.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using System.Web.UI;
using static Dal.Connection;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWebViaturas_Modelos_Dal
    {
        private Connection coneccao;

        public tbWebViaturas_Modelos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve os registos na tabela tbWebViaturas_Modelos
        /// </summary>
        public List<tbWebViaturas_Modelos_Model> DevolveRegistos(
            int inCodigo,
                                                                string teDescricao,
                                                                int inMarca,
                                                                string ficheiro,
                                                                int numeroPagina,
                                                                int numeroRegistos)
        {
            // Conditions build up, so each later placeholder receives every filter set so far. For
            // example, with inCodigo and inMarca set, @inMarca gets both AND clauses.
            String condicao = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            // Reads the template file before any placeholder work. The file has to contain the
            // three placeholders, and it has to end with an ORDER BY if paging is used.
            String comando = QueryPrincipal(ficheiro);

            // A code of 0 or less means no filter. The placeholder is still removed so that the
            // template stays valid SQL.
            if (inCodigo > 0)
            {
                condicao += " AND tbWebViaturas_Modelos.inCodigo = @inCodigo ";
                comando = comando.Replace("@inCodigo", condicao);
                parametros.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            else
            {
                comando = comando.Replace("@inCodigo", "");
            }

            // Null, empty or whitespace-only descriptions skip the filter. Otherwise the match is
            // on any description containing the text.
            if (!String.IsNullOrWhiteSpace(teDescricao))
            {
                condicao += " AND tbWebViaturas_Modelos.teDescricao like '%' + @teDescricao + '%'";
                comando = comando.Replace("@teDescricao", condicao);
                parametros.Add(new ParametrosSql("@teDescricao", teDescricao));
            }
            else
            {
                comando = comando.Replace("@teDescricao", "");
            }

            // A brand of 0 or less leaves the models of every brand in the result.
            if (inMarca > 0)
            {
                condicao += "   AND tbWebViaturas_Modelos.inMarca = @inMarca";
                comando = comando.Replace("@inMarca", condicao);
                parametros.Add(new ParametrosSql("@inMarca", inMarca.ToString()));
            }
            else
            {
                comando = comando.Replace("@inMarca", "");
            }

            // Both values must be positive to page. Page 3 with 15 rows becomes @pagina = 2, which
            // gives OFFSET 30 and then FETCH 15.
            if (numeroPagina > 0 && numeroRegistos > 0)
            {
                numeroPagina--;

                comando += " OFFSET (cast(@pagina as int)) *  (cast(@numeroRegistos as int)) ROWS FETCH NEXT (cast(@numeroRegistos as int)) ROWS ONLY ";
                parametros.Add(new ParametrosSql("@pagina", numeroPagina));
                parametros.Add(new ParametrosSql("@numeroRegistos", numeroRegistos));
            }

            return (from DataRow tabela in coneccao.GetRegistos(comando, parametros).Tables[0].AsEnumerable()
                    select new tbWebViaturas_Modelos_Model(tabela)).ToList();
        }

        /// <summary>
        /// Devolve a query principal de acordo com o ficheiro recebido por parametro
        /// </summary>
        internal String QueryPrincipal(String ficheiro)
        {
            // Returns the file contents unchanged, read to the end in one go.
            StringBuilder query = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);

            query.Append((reader.ReadToEnd()).ToString());

            reader.Close();

            return query.ToString();
        }

        /// <summary>
        /// Função que grava no novo Viatura_Modelo na tabela tbWebViaturas_Modelos
        /// </summary>
        public int NovoViatura_Modelo(tbWebViaturas_Modelos_Model viatura_Modelo, out string saiMensagem)
        {
            // Taken before the try and without a lock, so an error here reaches the caller as an
            // exception instead of the 0 plus message that the catch gives. Two calls at the same
            // moment can compute the same value.
            int codigoNovoRegisto = GetMaxInCodigo();

            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO tbWebViaturas_Modelos");
            sql.Append("      (");
            sql.Append("           inCodigo");
            sql.Append("		    ,teDescricao");
            sql.Append("          ,inMarca");
            sql.Append("          ,teCodigo_TORNEVAN");
            sql.Append("		    ,teCatalogo");
            sql.Append("		    ,teCilindrada");
            sql.Append("		    ,moValor_Estimado");
            sql.Append("		)");
            sql.Append("      VALUES");
            sql.Append("         (");
            sql.Append("		        @inCodigo");
            sql.Append("		       ,@teDescricao");
            sql.Append("               ,@inMarca");
            sql.Append("		       ,@teCodigo_TORNEVAN");
            sql.Append("             ,@teCatalogo");
            sql.Append("             ,@teCilindrada");
            sql.Append("             ,@moValor_Estimado");
            sql.Append("         )");
            // Runs in the same batch right after the insert, passing this table's name.
            sql.Append("EXEC WebTrataCamposNulls 'tbWebViaturas_Modelos'");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            // The code computed above goes in as the new row's key, and it is the value returned
            // on success.
            parametros.Add(new ParametrosSql("@inCodigo", codigoNovoRegisto.ToString()));
            parametros.Add(new ParametrosSql("@teDescricao", viatura_Modelo.teDescricao));
            parametros.Add(new ParametrosSql("@inMarca", viatura_Modelo.inMarca.ToString()));
            parametros.Add(new ParametrosSql("@teCodigo_TORNEVAN", viatura_Modelo.teCodigo_TORNEVAN));
            parametros.Add(new ParametrosSql("@teCatalogo", viatura_Modelo.teCatalogo));
            parametros.Add(new ParametrosSql("@teCilindrada", viatura_Modelo.teCilindrada));
            parametros.Add(new ParametrosSql("@moValor_Estimado", viatura_Modelo.moValor_Estimado));

            try
            {
                // Success returns the new code. Any failure returns 0 with "Erro - " and the
                // exception message.
                coneccao.SetExecuta(sql.ToString(), parametros);

                saiMensagem = "OK";

                return codigoNovoRegisto;
            }
            catch (Exception e)
            {

                saiMensagem = "Erro - " + e.Message;

                return 0;

            }

        }

        /// <summary>
        /// Função que atualiza Viatura_Modelo na tabela tbWebViaturas_Modelos
        /// </summary>
        public bool AtualizaViatura_Modelo(tbWebViaturas_Modelos_Model viatura_Modelo, out string saiMensagem)
        {
            // Both branches below overwrite this value, so callers see either "OK" or an error
            // message.
            saiMensagem = "0";

            StringBuilder sql = new StringBuilder();

            sql.Append("UPDATE tbWebViaturas_Modelos");
            sql.Append("      SET");
            sql.Append("		    teDescricao = @teDescricao");
            sql.Append("          ,inMarca = @inMarca");
            sql.Append("          ,teCodigo_TORNEVAN = @teCodigo_TORNEVAN");
            sql.Append("		    ,teCatalogo = @teCatalogo");
            sql.Append("		    ,teCilindrada = @teCilindrada");
            sql.Append("		    ,moValor_Estimado = @moValor_Estimado");
            sql.Append("      WHERE");
            // Every column except the key is overwritten from the model, so fields the caller left
            // empty in the model are written as they are.
            sql.Append("		        inCodigo = @inCodigo");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", viatura_Modelo.inCodigo.ToString()));
            parametros.Add(new ParametrosSql("@teDescricao", viatura_Modelo.teDescricao));
            parametros.Add(new ParametrosSql("@inMarca", viatura_Modelo.inMarca.ToString()));
            parametros.Add(new ParametrosSql("@teCodigo_TORNEVAN", viatura_Modelo.teCodigo_TORNEVAN));
            parametros.Add(new ParametrosSql("@teCatalogo", viatura_Modelo.teCatalogo));
            parametros.Add(new ParametrosSql("@teCilindrada", viatura_Modelo.teCilindrada));
            parametros.Add(new ParametrosSql("@moValor_Estimado", viatura_Modelo.moValor_Estimado));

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

        /// <summary>
        /// Função apaga Viatura_Modelo na tabela tbWebViaturas_Modelos
        /// </summary>
        public bool ApagaViatura_Modelo(int inCodigo, out string saiM)
        {
            // Removes the row with the given code. The result is true whenever the statement runs
            // without throwing.
            StringBuilder sql = new StringBuilder();

            sql.Append("DELETE FROM tbWebViaturas_Modelos");
            sql.Append("		    WHERE inCodigo=@inCodigo");

            // The code is passed as an int here, unlike the string form used by the insert and
            // update.
            List<ParametrosSql> parametros = new List<ParametrosSql>()
            {
                  new ParametrosSql("@inCodigo",inCodigo)
            };

            try
            {
                coneccao.SetExecuta(sql.ToString(), parametros);

                saiM = "OK";

                return true;

            }
            catch (Exception e)
            {

                saiM = "Erro - " + e.Message;

                return false;

            }
        }

        /// <summary>
        /// Highest existing code plus 1, so an empty table yields 1. It is read in its own query,
        /// separate from the insert that uses it.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return (Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbWebViaturas_Modelos")) + 1);
        }
    }
}
