/*
 * Lists, inserts, updates and deletes rows of tbFuncionarios_Dias_Ferias, each holding an
 * employee, a year and a day count. The update and delete find rows by the pair inFuncionario and
 * inAno. DevolveRegistos fills a SQL template read from a file with optional filters and paging,
 * and when paging it also runs a separate COUNT with the same filters to report the total. All
 * methods share one Connection created in the constructor, and the write methods report their
 * outcome through a bool and an out message instead of throwing.
 */
using Model;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbFuncionarios_Dias_Ferias_Dal
    {
        Connection coneccao;
        public tbFuncionarios_Dias_Ferias_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        /// <summary>
        /// Returns the whole text of the template file named by ficheiro.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder s = new StringBuilder();
            System.IO.StreamReader f = new System.IO.StreamReader(ficheiro);
            s.Append(f.ReadToEnd());
            f.Close();

            return s.ToString();
        }
        public List<tbFuncionarios_Dias_Ferias_Model> DevolveRegistos(int inFuncionario, int inAno, int? pagina, int? numeroRegistos, out int totalRegistos, string ficheiro)
        {
            string ind = "";

            // The base condition lets every filter be added as an AND clause. The same clauses go
            // into both this count and the main query, so the total matches the filtered rows.
            string contador = "SELECT COUNT(*) FROM tbFuncionarios_Dias_Ferias WHERE inFuncionario>0 ";

            List<Connection.ParametrosSql> listaParam = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal(ficheiro);
            //Os filtros
            if (inFuncionario > 0)
            {
                ind += "   AND tbFuncionarios_Dias_Ferias.inFuncionario = @inFuncionario ";
                contador += ind;
                // The clause contains @inFuncionario, so the placeholder turns into a bound
                // parameter; with no filter it becomes empty text.
                query = query.Replace("@inFuncionario", ind);

                listaParam.Add(new Connection.ParametrosSql("@inFuncionario", inFuncionario));
            }
            else
                query = query.Replace("@inFuncionario", "");

            if (inAno > 0)
            {
                ind = "   AND tbFuncionarios_Dias_Ferias.inAno = @inAno ";
                contador += ind;
                query = query.Replace("@inAno", ind);

                listaParam.Add(new Connection.ParametrosSql("@inAno", inAno));
            }
            else
                query = query.Replace("@inAno", "");


            totalRegistos = 0;
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                int numlinha = (int)pagina * (int)numeroRegistos;
                // Page 2 with 10 rows per page gives pagina 1 and numlinha 10, which produces
                // OFFSET 10 ROWS FETCH NEXT 10 ROWS ONLY.
                query = query.Replace("@offset", string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", numlinha, numeroRegistos));

                // The count reuses listaParam, and every parameter in it is referenced by a clause
                // appended to contador.
                totalRegistos = int.Parse(coneccao.GetRegistos(contador, listaParam).Tables[0].Rows[0].ItemArray[0].ToString());
            }
            else
                query = query.Replace("@offset", "");

            return coneccao.GetRegistos(query, listaParam).Tables[0].AsEnumerable().Select
                (tabela => new tbFuncionarios_Dias_Ferias_Model(tabela)).ToList();
        }


        /// <summary>
        /// Inserts one row with the three model values as given; no key is generated here.
        /// </summary>
        public bool InsereRegisto(Model.Gestoc.tbFuncionarios_Dias_Ferias_Model model, out string saiMensagem)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO tbFuncionarios_Dias_Ferias");
            sb.Append("      (");
            sb.Append("          inFuncionario");
            sb.Append("\t\t    ,inAno");
            sb.Append("\t\t    ,inDias");
            sb.Append("\t\t)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("\t\t        @inFuncionario");
            sb.Append("\t\t       ,@inAno");
            sb.Append("             ,@inDias");
            sb.Append("         )");
            // Runs right after the INSERT in the same command text, with this table's name.
            sb.Append("EXEC WebTrataCamposNulls 'tbFuncionarios_Dias_Ferias'");
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
                    new Connection.ParametrosSql("@inFuncionario", model.inFuncionario) 
                    , new Connection.ParametrosSql("@inAno",model.inAno)
                    , new Connection.ParametrosSql("@inDias", model.inDias) 
            };
            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }

        /// <summary>
        /// Finds the row by inFuncionario and inAno and sets those two columns to the same values,
        /// so in effect only inDias changes. The initial "0" message is always replaced by "OK" or
        /// by the error text.
        /// </summary>
        public bool AlteraRegisto(Model.Gestoc.tbFuncionarios_Dias_Ferias_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE tbFuncionarios_Dias_Ferias                ");
            sb.Append("SET                                           ");
            sb.Append("   inFuncionario = @inFuncionario       ");
            sb.Append("   ,inAno = @inAno            ");
            sb.Append("   ,inDias = @inDias  ");
            sb.Append("WHERE                                         ");
            sb.Append("    inFuncionario = @inFuncionario                        ");
            sb.Append("    AND inAno = @inAno                        ");
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
                    new Connection.ParametrosSql("@inFuncionario", modelo.inFuncionario) 
                    , new Connection.ParametrosSql("@inAno",modelo.inAno)
                    , new Connection.ParametrosSql("@inDias", modelo.inDias) 
            };
            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }


        /// <summary>
        /// Deletes every row that matches the employee and year pair; a true result means only that
        /// the command did not throw.
        /// </summary>
        public bool ApagaRegisto(int inFuncionario, int inAno, out string saiMensagem)
        {
            saiMensagem = "0";
            StringBuilder sb = new StringBuilder();
            sb.Append("DELETE FROM tbFuncionarios_Dias_Ferias WHERE inFuncionario = @inFuncionario AND inAno= @inAno");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@inFuncionario", inFuncionario));
            parametros.Add(new Connection.ParametrosSql("@inAno", inAno));

            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }
    }
}
