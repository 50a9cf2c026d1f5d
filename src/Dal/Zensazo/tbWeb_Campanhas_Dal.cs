/*
 * Lists, adds and updates campaign rows in tbWeb_Campanhas through the shared Connection wrapper.
 * Listing reads a SQL template from a file and fills or clears its placeholders for code, brand
 * and date filters. It builds a COUNT query alongside for the page total and can append an
 * OFFSET/FETCH page. A new row takes the current maximum inRegisto plus one, read in a separate
 * query before the insert. Write methods catch execution errors and report "OK" or "Erro - " plus
 * the text through an out message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbWeb_Campanhas_Dal
    {
        private Connection coneccao;

        public tbWeb_Campanhas_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }


        /// <summary>
        /// Returns the whole text of the SQL template file at the given path; DevolveRegistos then
        /// rewrites its placeholders.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sb = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            sb.Append(sr.ReadToEnd());
            sr.Close();
            return sb.ToString();
        }

        /// <summary>
        /// DateTime.MinValue means a date filter was not given. When entreDatas is given it takes
        /// over: dataIni and dataFim are ignored, and only campaigns whose start and end enclose
        /// that moment match. Each active filter also appends its clause to countQuery, and the
        /// count runs with the same parameter list.
        /// </summary>
        public List<Model.Zensazo.tbWeb_Campanhas_Model> DevolveRegistos(int inRegisto, int inMarca, DateTime dataIni, DateTime dataFim, DateTime entreDatas, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiro)
        {
            string campos = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            StringBuilder sb = new StringBuilder(this.QueryPrincipal(ficheiro));

            string countQuery = "SELECT COUNT(*) FROM tbWeb_Campanhas WHERE inRegisto> 0";

            if (inRegisto > 0)
            {
                campos += "   AND tbWeb_Campanhas.inRegisto= @inRegisto ";
                sb = sb.Replace("@inRegisto", campos);
                parametros.Add(new Connection.ParametrosSql("@inRegisto", inRegisto));
                countQuery += "   AND tbWeb_Campanhas.inRegisto= @inRegisto ";
            }
            else
            {
                sb = sb.Replace("@inRegisto", "");
            }

            if (inMarca > 0)
            {
                campos += "   AND tbWeb_Campanhas.inMarca= @inMarca ";
                sb = sb.Replace("@inMarca", campos);
                parametros.Add(new Connection.ParametrosSql("@inMarca", inMarca));
                countQuery += "   AND tbWeb_Campanhas.inMarca= @inMarca ";
            }
            else
            {
                sb = sb.Replace("@inMarca", "");
            }

            // The start-date lower bound applies only when no single date was given; a default
            // DateTime leaves it out.
            if (dataIni != DateTime.MinValue && entreDatas == DateTime.MinValue)
            {
                campos = "   AND tbWeb_Campanhas.dhData_Inicio  >= @dataIni ";
                countQuery += campos;
                sb = sb.Replace("@dataIni", campos);
                parametros.Add(new Connection.ParametrosSql("@dataIni", dataIni));
            }
            else
            {
                sb = sb.Replace("@dataIni", "");
            }

            // The end-date upper bound likewise applies only without entreDatas; with both bounds
            // given, a campaign must lie wholly inside the range.
            if (dataFim != DateTime.MinValue && entreDatas == DateTime.MinValue)
            {
                campos = "   AND tbWeb_Campanhas.dhData_Fim  <= @dataFim ";
                countQuery += campos;
                sb = sb.Replace("@dataFim", campos);
                parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                sb = sb.Replace("@dataFim", "");
            }

            // BETWEEN is inclusive, so a campaign that starts or ends exactly at entreDatas still
            // matches.
            if (entreDatas != DateTime.MinValue)
            {
                campos = "   AND (@entreDatas BETWEEN dhData_Inicio AND dhData_Fim) ";
                countQuery += campos;
                sb = sb.Replace("@entreDatas", campos);
                parametros.Add(new Connection.ParametrosSql("@entreDatas", entreDatas));
            }
            else
            {
                sb = sb.Replace("@entreDatas", "");
            }

            int total = 0;

            // Null or non-positive page values skip paging. Page 4 with 25 rows skips 3 * 25 = 75
            // rows and fetches 25; the template needs an ORDER BY for SQL Server to accept
            // OFFSET/FETCH.
            if (pagina>0 && numeroRegistos>0)
            {
                pagina--;
                int toSkip = (int)pagina * (int)numeroRegistos;
                sb.Append($" OFFSET {toSkip} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");

                sb = sb.Replace("@paginado", "Total = COUNT(*) OVER()");

                // Reads the single COUNT value from the first cell of the first table.
                total = int.Parse(coneccao.GetRegistos(countQuery, parametros).Tables[0].Rows[0].ItemArray[0].ToString());

                // With 60 matching rows and 25 per page, 60 / 25 = 2.4 rounds up to 3 pages; the
                // decimal casts keep the fraction that Ceiling needs.
                totalPaginas = (int)Math.Ceiling(((decimal)total / (decimal)numeroRegistos));
            }
            else
            {
                // Without paging everything sits on one page, so 1 is reported even when nothing
                // matches.
                totalPaginas = 1;
                sb = sb.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(sb.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbWeb_Campanhas_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns the new inRegisto with "OK", or 0 with the error text. An error while reading
        /// the maximum is thrown from GetMaxInCodigo and is not caught here.
        /// </summary>
        public int AdicionaRegisto(Model.Zensazo.tbWeb_Campanhas_Model model, out string saiMensagem)
        {
            // The code is computed in its own query before the insert batch is sent.
            Int32 inregisto = GetMaxInCodigo();


            StringBuilder sb = new StringBuilder();

            sb.Append(" INSERT INTO tbWeb_Campanhas");
            sb.Append(" (");
            sb.Append("          inRegisto");
            sb.Append("          ,teDesignacao");
            sb.Append(" \t\t    ,inMarca");
            sb.Append(" \t\t    ,loAtivo");
            sb.Append(" \t\t    ,dhData_Inicio");
            sb.Append(" \t\t    ,dhData_Fim");
            sb.Append(" \t\t    ,dhData_Criacao");
            sb.Append(" \t\t    ,byOperador");
            sb.Append(" )");
            sb.Append(" VALUES");
            sb.Append(" (");
            sb.Append(" \t\t        @inRegisto");
            sb.Append(" \t\t       ,@teDesignacao");
            sb.Append(" \t\t       ,@inMarca");
            sb.Append(" \t\t       ,@loAtivo");
            sb.Append(" \t\t       ,@dhData_Inicio");
            sb.Append(" \t\t       ,@dhData_Fim");
            sb.Append(" \t\t       ,@dhData_Criacao");
            sb.Append(" \t\t       ,@byOperador");
            sb.Append(" )");
            // The stored procedure runs in the same batch, right after the insert, and receives
            // this table's name.
            sb.Append("EXEC WebTrataCamposNulls 'tbWeb_Campanhas'");

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>();

            lstParam.Add(new Connection.ParametrosSql("@inRegisto", inregisto.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            lstParam.Add(new Connection.ParametrosSql("@inMarca", model.inMarca.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@loAtivo", model.loAtivo.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@dhData_Inicio", model.dhData_Inicio));
            lstParam.Add(new Connection.ParametrosSql("@dhData_Fim", model.dhData_Fim));
            lstParam.Add(new Connection.ParametrosSql("@dhData_Criacao", model.dhData_Criacao));
            lstParam.Add(new Connection.ParametrosSql("@byOperador", model.byOperador.ToString()));

            try
            {
                coneccao.SetExecuta(sb.ToString(), lstParam);
                saiMensagem = "OK";

                return inregisto;
            }
            catch (Exception err)
            {
                saiMensagem = "Erro - " + err.Message;
                return 0;
            }
        }

        public bool AtualizaRegisto(Model.Zensazo.tbWeb_Campanhas_Model model, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder sb = new StringBuilder();

            sb.Append("UPDATE tbWeb_Campanhas");
            sb.Append(" SET");
            sb.Append("\t\t    teDesignacao = @teDesignacao");
            sb.Append("\t\t    ,inMarca = @inMarca");
            sb.Append("\t\t    ,loAtivo = @loAtivo");
            sb.Append("\t\t    ,dhData_Inicio = @dhDataInicio");
            sb.Append("\t\t    ,dhData_Fim = @dhDataFim");
            sb.Append(" WHERE");
            sb.Append("\t\t     inRegisto = @inRegisto ");

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>();

            lstParam.Add(new Connection.ParametrosSql("@inRegisto", model.inRegisto.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@inMarca", model.inMarca));
            lstParam.Add(new Connection.ParametrosSql("@teDesignacao", model.teDesignacao));
            lstParam.Add(new Connection.ParametrosSql("@loAtivo", model.loAtivo));
            lstParam.Add(new Connection.ParametrosSql("@dhDataInicio", model.dhData_Inicio));
            lstParam.Add(new Connection.ParametrosSql("@dhDataFim", model.dhData_Fim));


            try
            {
                coneccao.SetExecuta(sb.ToString(), lstParam);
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
        /// Maximum plus one, starting at 1 on an empty table through ISNULL. Int32.Parse throws if
        /// the scalar text is not an integer.
        /// </summary>
        private Int32 GetMaxInCodigo()
        {
            return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inRegisto),0) from tbWeb_Campanhas")) + 1;
        }
    }
}
