/*
 * Lists, adds, updates and deletes scheduling rows in tbWebAgendamento through the shared
 * Connection wrapper. Listing reads a SQL template from a file and fills or clears its filter
 * placeholders. When paging is requested, it runs a separate COUNT query to work out the page
 * total before fetching the page. Adding lets SQL Server pick the next Id inside a locked
 * transaction and reads it back from the batch's result. Write methods catch execution errors and
 * report them through an out message.
 */
using Model;
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbWeb_Agendamento_Dal
    {
        private Connection coneccao;

        public tbWeb_Agendamento_Dal(string bd)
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

        public List<Model.tbWeb_Agendamento_Model> DevolveRegistos(int Id, int IdCliente, string Matricula, int Estado, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiro)
        {
            string campos = "";
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            StringBuilder sb = new StringBuilder(this.QueryPrincipal(ficheiro));

            // Base count over the same table. When paging, the campos text is appended to it, and
            // it runs with the same parameter list as the main query.
            string countQuery = "SELECT COUNT(*) FROM tbWebAgendamento WHERE Id> 0";

            if (Id > 0)
            {
                campos += "   AND tbWebAgendamento.Id= @Id ";
                sb = sb.Replace("@Id", campos);
                parametros.Add(new Connection.ParametrosSql("@Id", Id));
            }
            else
            {
                sb = sb.Replace("@Id", "");
            }

            if (IdCliente > 0)
            {
                campos += "   AND tbWebAgendamento.IdCliente= @Cliente ";
                sb = sb.Replace("@Cliente", campos);
                parametros.Add(new Connection.ParametrosSql("@Cliente", IdCliente));
            }
            else
            {
                sb = sb.Replace("@Cliente", "");
            }

            // The surrounding % wildcards match Matricula anywhere in the stored value; null and
            // empty both mean no filter.
            if (!string.IsNullOrEmpty(Matricula))
            {
                campos += "   AND tbWebAgendamento.Matricula Like '%'+@Matricula+'%' ";
                sb = sb.Replace("@Matricula", campos);
                parametros.Add(new Connection.ParametrosSql("@Matricula", Matricula));
            }
            else
            {
                sb = sb.Replace("@Matricula", "");
            }

            if (Estado > 0)
            {
                campos += "   AND tbWebAgendamento.IdEstado= @Estado ";
                sb = sb.Replace("@Estado", campos);
                parametros.Add(new Connection.ParametrosSql("@Estado", Estado));
            }
            else
            {
                sb = sb.Replace("@Estado", "");
            }

            int total = 0;

            // A null pagina or numeroRegistos makes the lifted comparison false, so nulls fall to
            // the unpaged branch. Page 2 with 10 rows gives toSkip = 1 * 10 = 10; both values are
            // integers and go straight into the SQL text.
            if (pagina > 0 && numeroRegistos > 0)
            {
                pagina--;
                int toSkip = (int)pagina * (int)numeroRegistos;
                sb.Append($" OFFSET {toSkip} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ");

                sb = sb.Replace("@paginado", "Total = COUNT(*) OVER()");

                // Reads the single COUNT value from the first cell of the first table.
                total = int.Parse(coneccao.GetRegistos(countQuery + campos, parametros).Tables[0].Rows[0].ItemArray[0].ToString());

                // Decimal division keeps the fraction so Ceiling can round up: 25 rows at 10 per
                // page gives 2.5, which becomes 3 pages. A total of 0 gives 0 pages.
                totalPaginas = (int)Math.Ceiling(((decimal)total / (decimal)numeroRegistos));
            }
            else
            {
                // Without paging everything sits on one page, so 1 is reported even when nothing
                // matches.
                totalPaginas = 1;
                sb = sb.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(sb.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new Model.tbWeb_Agendamento_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns the Id chosen by the database with "OK", or 0 with the error text if the batch
        /// or the parse fails.
        /// </summary>
        public int AdicionaRegisto(Model.tbWeb_Agendamento_Model model, out string saiMensagem)
        {
            Int32 inregisto = 0;


            StringBuilder sb = new StringBuilder();

            // XACT_ABORT ON makes a runtime error roll back the whole transaction instead of
            // leaving it open with a partial result.
            sb.Append(" SET XACT_ABORT ON;");
            sb.Append(" BEGIN TRAN;");
            // UPDLOCK with HOLDLOCK keeps the read of the maximum locked until COMMIT, so two
            // concurrent batches cannot both take the same next Id. An empty table starts at 1.
            sb.Append(" SELECT @Id = ISNULL(MAX(Id),0) + 1 FROM tbWebAgendamento WITH (UPDLOCK, HOLDLOCK);");
            sb.Append(" INSERT INTO tbWebAgendamento");
            sb.Append(" (");
            sb.Append("          Id");
            sb.Append("          ,IdEstado");
            sb.Append(" \t\t    ,IdCliente");
            sb.Append(" \t\t    ,Matricula");
            sb.Append(" \t\t    ,Titulo");
            sb.Append(" \t\t    ,Descricao");
            sb.Append(" \t\t    ,Kms");
            sb.Append(" \t\t    ,Data");
            sb.Append(" \t\t    ,DataCriacao");
            sb.Append(" \t\t    ,UtilizadorCriacao");
            sb.Append(" )");
            sb.Append(" VALUES");
            sb.Append(" (");
            sb.Append(" \t\t        @Id");
            sb.Append(" \t\t       ,@IdEstado");
            sb.Append(" \t\t       ,@IdCliente");
            sb.Append(" \t\t       ,@Matricula");
            sb.Append(" \t\t       ,@Titulo");
            sb.Append(" \t\t       ,@Descricao");
            sb.Append(" \t\t       ,@Kms");
            sb.Append(" \t\t       ,@Data");
            sb.Append(" \t\t       ,@DataCriacao");
            sb.Append(" \t\t       ,@UtilizadorCriacao");
            sb.Append(" )");
            sb.Append(" COMMIT TRAN;");
            // Selecting @Id returns the new Id as the first result set, which the parse below
            // reads.
            sb.Append(" SELECT @Id;");
            sb.Append("EXEC WebTrataCamposNulls 'tbWebAgendamento'");

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>();

            // The @Id parameter is sent as "0" only so the variable exists in the batch; the
            // SELECT above overwrites it before the insert.
            lstParam.Add(new Connection.ParametrosSql("@Id", inregisto.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@IdEstado", model.IdEstado));
            lstParam.Add(new Connection.ParametrosSql("@IdCliente", model.IdCliente));
            lstParam.Add(new Connection.ParametrosSql("@Matricula", model.Matricula));
            lstParam.Add(new Connection.ParametrosSql("@Titulo", model.Titulo));
            lstParam.Add(new Connection.ParametrosSql("@Descricao", model.Descricao));
            lstParam.Add(new Connection.ParametrosSql("@Kms", model.Kms));
            lstParam.Add(new Connection.ParametrosSql("@Data", model.Data));
            lstParam.Add(new Connection.ParametrosSql("@DataCriacao", model.DataCriacao));
            lstParam.Add(new Connection.ParametrosSql("@UtilizadorCriacao", model.UtilizadorCriacao));

            try
            {
                // The first cell of the first table holds the SELECT @Id result.
                inregisto = Int32.Parse(coneccao.GetRegistos(sb.ToString(), lstParam).Tables[0].Rows[0].ItemArray[0].ToString());
                saiMensagem = "OK";

                return inregisto;
            }
            catch (Exception err)
            {
                saiMensagem = "Erro - " + err.Message;
                return 0;
            }
        }

        /// <summary>
        /// Updates the editable fields of the row with the model's Id. DataCriacao and
        /// UtilizadorCriacao keep the values written at insert.
        /// </summary>
        public bool AtualizaRegisto(Model.tbWeb_Agendamento_Model model, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder sb = new StringBuilder();

            sb.Append("UPDATE tbWebAgendamento");
            sb.Append(" SET");
            sb.Append("\t\t    IdCliente = @IdCliente");
            sb.Append("\t\t    ,IdEstado = @IdEstado");
            sb.Append("\t\t    ,Matricula = @Matricula");
            sb.Append("\t\t    ,Titulo = @Titulo");
            sb.Append("\t\t    ,Descricao = @Descricao");
            sb.Append("\t\t    ,Kms = @Kms");
            sb.Append("\t\t    ,Data = @Data");
            sb.Append(" WHERE");
            sb.Append("\t\t     Id = @Id ");

            List<Connection.ParametrosSql> lstParam = new List<Connection.ParametrosSql>();

            lstParam.Add(new Connection.ParametrosSql("@Id", model.Id.ToString()));
            lstParam.Add(new Connection.ParametrosSql("@IdCliente", model.IdCliente));
            lstParam.Add(new Connection.ParametrosSql("@IdEstado", model.IdEstado));
            lstParam.Add(new Connection.ParametrosSql("@Matricula", model.Matricula));
            lstParam.Add(new Connection.ParametrosSql("@Titulo", model.Titulo));
            lstParam.Add(new Connection.ParametrosSql("@Descricao", model.Descricao));
            lstParam.Add(new Connection.ParametrosSql("@Kms", model.Kms));
            lstParam.Add(new Connection.ParametrosSql("@Data", model.Data));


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
        /// Deletes by Id; on success the message is a full sentence rather than "OK".
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            string script = "DELETE FROM tbWebAgendamento WHERE Id = @Id";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>
            {
                new Connection.ParametrosSql("@Id", id)
            };

            try
            {
                coneccao.SetExecuta(script, parametros);
                saiMensagem = "Registo apagado com sucesso!";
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
