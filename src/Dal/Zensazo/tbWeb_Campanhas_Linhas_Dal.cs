/*
 * Reads, inserts and deletes rows of tbWeb_Campanhas_Linhas through a Connection built from a
 * database name. Reads load a SQL script from a file and replace its @inRegisto, @inCampanha and
 * @paginado tokens with filter clauses or paging text. When a page is requested, the same filters
 * also feed a separate COUNT query. Inserts take their key from the current maximum inRegisto plus
 * one, not from the database. The write methods catch exceptions and report them through an out
 * message instead of throwing.
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbWeb_Campanhas_Linhas_Dal
    {
        /// <summary>
        /// Created once in the constructor from the database name and used by every method of the
        /// instance.
        /// </summary>
        Connection coneccao;

        #region Construtor
        public tbWeb_Campanhas_Linhas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region métodos

        #region internos

        /// <summary>
        /// Returns the whole text of the script file at the given path. A missing file makes the
        /// StreamReader constructor throw, and nothing here catches it.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder script = new StringBuilder();
            StreamReader scr = new StreamReader(ficheiro);
            script.Append(scr.ReadToEnd());
            scr.Close();

            return script.ToString();
        }
        #endregion

        /// <summary>
        /// Each of inRegisto and inCampanha filters only when it is above zero; otherwise its token
        /// is removed and that column is not filtered. Paging applies only when pagina and
        /// numeroRegistos are both given and positive. totalPaginas is set on both paths, and is 1
        /// when no paging is done.
        /// </summary>
        public List<tbWeb_Campanhas_Linhas_Model> DevolveRegistos(int inRegisto, int inCampanha, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiro)
        {
            string condicoes = "";
            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            string script = QueryPrincipal(ficheiro);
            //condições base
            var queryCount = "SELECT COUNT(*) FROM tbWeb_Campanhas_Linhas WHERE inRegisto> 0";
            if (inRegisto > 0)
            {
                // The token and the SQL parameter share the name @inRegisto. After the Replace,
                // the script refers to the parameter added just below.
                condicoes += "   AND tbWeb_Campanhas_Linhas.inRegisto= @inRegisto ";
                script = script.Replace("@inRegisto", condicoes);
                ps.Add(new Connection.ParametrosSql("@inRegisto", inRegisto));
            }
            else
            {
                script = script.Replace("@inRegisto", "");
            }
            if (inCampanha > 0)
            {
                // condicoes grows with +=, so this text also carries any inRegisto clause, and the
                // count query receives both filters.
                condicoes += "   AND tbWeb_Campanhas_Linhas.inCampanha= @inCampanha ";
                script = script.Replace("@inCampanha", condicoes);
                ps.Add(new Connection.ParametrosSql("@inCampanha", inCampanha));
            }
            else
            {
                script = script.Replace("@inCampanha", "");
            }

            //paginado
            int nTotalRegistos = 0;
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                // pagina is 1-based. For pagina 3 and numeroRegistos 20, the offset is (3-1)*20 =
                // 40, so rows 41 to 60 come back.
                pagina = pagina - 1;
                int inicial = ((int)pagina) * ((int)numeroRegistos);
                // This is appended to the end of the script, so the script file must finish with
                // an ORDER BY, which SQL Server requires before OFFSET ... FETCH.
                script += $" OFFSET {inicial} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                // Fills the select-list token with a window count of all matching rows, which is
                // repeated on each returned row.
                script = script.Replace("@paginado", "Total = COUNT(*) OVER()");

                //querie para paginação
                nTotalRegistos = int.Parse(coneccao.GetRegistos(queryCount + condicoes, ps).Tables[0].Rows[0].ItemArray[0].ToString());
                // With 45 matching rows and 20 per page, Math.Ceiling(45/20) gives 3 pages; with
                // 40 rows it gives exactly 2.
                totalPaginas = (int)Math.Ceiling((decimal)nTotalRegistos / (decimal)numeroRegistos);
            }
            else
            {
                totalPaginas = 1;
                // Without paging, the token becomes a constant column named Total with the value
                // 0.
                script = script.Replace("@paginado", "0 Total");
            }
            // Only the first result table is read, and each DataRow is handed to the model
            // constructor, one model per row.
            return coneccao.GetRegistos(script.ToString(), ps).Tables[0].AsEnumerable().Select(tabela =>
            {
                return new tbWeb_Campanhas_Linhas_Model(tabela);
            }).ToList();
        }

        public int AdicionaRegisto(tbWeb_Campanhas_Linhas_Model model, out string saiMensagem)
        {
            // The key is computed in a separate query before the insert, and it is the value
            // returned on success.
            int inCodigo = GetMaxInCodigo();

            StringBuilder str = new StringBuilder();
            str.Append(" INSERT INTO tbWeb_Campanhas_Linhas");
            str.Append(" (");
            str.Append("          inRegisto");
            str.Append("          ,inCampanha");
            str.Append(" 		    ,inArtigo");
            str.Append(" 		    ,moValor");
            str.Append(" 		    ,moDesconto");
            str.Append(" 		    ,nuQuantidade");
            str.Append(" 		    ,dhData_Criacao");
            str.Append(" 		    ,byOperador");
            str.Append(" 		    ,dhData_Alteracao");
            str.Append(" 		    ,byOperador_Alteracao");
            str.Append(" )");
            str.Append(" VALUES");
            str.Append(" (");
            str.Append(" 		        @inRegisto");
            str.Append(" 		       ,@inCampanha");
            str.Append(" 		       ,@inArtigo");
            str.Append(" 		       ,@moValor");
            str.Append(" 		       ,@moDesconto");
            str.Append(" 		       ,@nuQuantidade");
            str.Append(" 		       ,@dhData_Criacao");
            str.Append(" 		       ,@byOperador");
            str.Append(" 		       ,@dhData_Alteracao");
            str.Append(" 		       ,@byOperador_Alteracao");
            str.Append(" )");
            // This is appended with no separator, which T-SQL accepts as the next statement of the
            // same batch. The procedure therefore runs right after the insert within one
            // SetExecuta call.
            str.Append("EXEC WebTrataCamposNulls 'tbWeb_Campanhas'");

            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>();
            // The key, the integer ids and the operators are passed as strings, while the money,
            // quantity and date fields are passed unchanged.
            ps.Add(new Connection.ParametrosSql("@inRegisto", inCodigo.ToString()));
            ps.Add(new Connection.ParametrosSql("@inCampanha", model.inCampanha.ToString()));
            ps.Add(new Connection.ParametrosSql("@inArtigo", model.inArtigo.ToString()));
            ps.Add(new Connection.ParametrosSql("@moValor", model.moValor));
            ps.Add(new Connection.ParametrosSql("@moDesconto", model.moDesconto));
            ps.Add(new Connection.ParametrosSql("@nuQuantidade", model.nuQuantidade));
            ps.Add(new Connection.ParametrosSql("@dhData_Criacao", model.dhData_Criacao));
            ps.Add(new Connection.ParametrosSql("@byOperador", model.byOperador.ToString()));
            ps.Add(new Connection.ParametrosSql("@dhData_Alteracao", model.dhData_Alteracao));
            ps.Add(new Connection.ParametrosSql("@byOperador_Alteracao", model.byOperador_Alteracao.ToString()));
            try
            {
                coneccao.SetExecuta(str.ToString(), ps);

                saiMensagem = "OK";
                return inCodigo;
            }
            catch (Exception ex)
            {
                // On any exception its text goes into the message and 0 is returned.
                // GetMaxInCodigo never issues 0, because its keys start at 1.
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }
        public bool ApagaRegisto(int inRegisto, out string saiMensagem)
        {
            // Deletes by key. A key that matches no row still reports success, because only an
            // exception changes the outcome here.
            string script = "DELETE FROM tbWeb_Campanhas_Linhas WHERE inRegisto = @inRegisto";

            List<Connection.ParametrosSql> ps = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inRegisto",inRegisto),
            };
            try
            {
                coneccao.SetExecuta(script, ps);

                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        #region internos

        /// <summary>
        /// ISNULL turns the MAX of an empty table into 0, so the first key issued is 1. Each call
        /// reads the table afresh.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inRegisto),0) from tbWeb_Campanhas_Linhas")) + 1;
        }
        #endregion

        #endregion
    }
}
