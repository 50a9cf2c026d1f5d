/*
 * Runs filtered reads, inserts and deletes against the tbWeb_Viaturas_Documentos_Temp table
 * through one Connection. Reads take an SQL template from a file and fill its placeholders with
 * optional filters. Inserts get the new inCodigo from the database, and failures come back as an
 * out message rather than an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Text;
using System;
using Model.RotaMais;
namespace Dal.PelneRex
{
	public class Web_Viaturas_Documentos_Temp_Dal
    {
        /// <summary>
        /// Built once from the bd argument and shared by every query this object runs.
        /// </summary>
        private Connection coneccao;

        public Web_Viaturas_Documentos_Temp_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole file as the SQL template that DevolveRegistos fills; it throws if the
        /// file can't be opened.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var sb = new StringBuilder();
            using (var reader = new StreamReader(ficheiro))
            {
                sb.Append(reader.ReadToEnd());
                reader.Close();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each filter is applied only when its argument is set: a value above zero, a non-empty
        /// string, or a date other than DateTime.MinValue. Otherwise its placeholder is removed, so
        /// the template must contain every token, or that filter is silently ignored.
        /// </summary>
        public List<Web_Viaturas_Documentos_Temp_Model> DevolveRegistos(int inCodigo, short byOperador, int inDocumento_Numero, string teDocumento_Tipo, DateTime dataCriacao, string ficheiro)
        {
            var restricoes = "";
            var parametros = new List<Connection.ParametrosSql>();
            // The template holds bare tokens such as @inCodigo where a filter clause may go.
            var query = QueryPrincipal(ficheiro);
            
            //inCodigo
            if (inCodigo > 0)
            {
                restricoes += " AND tbWeb_Viaturas_Documentos_Temp.inCodigo = @inCodigo ";
                // Replace puts in a clause that still contains @inCodigo, and that name is then
                // bound as a parameter. Each token is replaced only once, so the inserted text is
                // not changed again.
                query = query.Replace("@inCodigo", restricoes);
                parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                // Removing the token drops the filter, so every row matches on this column.
                query = query.Replace("@inCodigo", "");
            }

            //byOperador
            if (byOperador > 0)
            {
                // restricoes is overwritten here rather than appended to, so each Replace puts in
                // only its own clause.
                restricoes = " AND tbWeb_Viaturas_Documentos_Temp.byOperador = @byOperador ";
                query = query.Replace("@byOperador", restricoes);
                parametros.Add(new Connection.ParametrosSql("@byOperador", byOperador));
            }
            else
            {
                query = query.Replace("@byOperador", "");
            }

            //inDocumento_Numero
            if (inDocumento_Numero > 0)
            {
                restricoes = " AND tbWeb_Viaturas_Documentos_Temp.inDocumento_Numero = @inDocumento_Numero";
                query = query.Replace("@inDocumento_Numero", restricoes);
                parametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            }
            else
            {
                query = query.Replace("@inDocumento_Numero", "");
            }

            //teDocumento_Tipo
            if (!string.IsNullOrEmpty(teDocumento_Tipo))
            {
                restricoes = " AND tbWeb_Viaturas_Documentos_Temp.teDocumento_Tipo = @teDocumento_Tipo";
                query = query.Replace("@teDocumento_Tipo", restricoes);
                parametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                query = query.Replace("@teDocumento_Tipo", "");
            }

            if (dataCriacao != DateTime.MinValue)
            {
                // Only the day is put into the SQL text, for example yyyy-MM-dd. Rows created on
                // or after midnight of that day match, whatever the time part of dataCriacao.
                restricoes = "  AND tbWeb_Viaturas_Documentos_Temp.dhData_Criacao>='" + dataCriacao.ToString("yyyy-MM-dd") + "'";
                query = query.Replace("@dhData_Criacao", restricoes);
                parametros.Add(new Connection.ParametrosSql("@dhData_Criacao", dataCriacao));
            }
            else
            {
                query = query.Replace("@dhData_Criacao", "");
            }

            // Turns each row of the first result table into one model. An empty result gives an
            // empty list.
            return coneccao.GetRegistos(query, parametros)
                .Tables[0].AsEnumerable()
                .Select(tabela => {
                    return new Web_Viaturas_Documentos_Temp_Model(tabela);
                }).ToList();
        }

        /// <summary>
        /// Returns true with a success message when the DELETE runs without an exception, even if
        /// no row had that inCodigo. Any error is caught and its message returned.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            var query = "DELETE FROM tbWeb_Viaturas_Documentos_Temp WHERE inCodigo = @inCodigo";
            var parametros = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@inCodigo", inCodigo)
            };

            try
            {
                coneccao.SetExecuta(query, parametros);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public int AdicionaRegisto(Web_Viaturas_Documentos_Temp_Model model, out string saiM)
        {
            // This value is only bound as a parameter that the INSERT text never uses, and it is
            // replaced by the key that the INSERT returns.
            var inCodigo = GetMaxInCodigo();

            var query = new StringBuilder();
            query.Append("INSERT INTO tbWeb_Viaturas_Documentos_Temp");
            query.Append("      (");
            query.Append("           [inCodigo]");
            query.Append("\t\t    ,[teMatricula]");
            query.Append("\t\t    ,[byOperador]");
            query.Append("\t\t    ,[inDocumento_Numero]");
            query.Append("\t\t    ,[teDocumento_Tipo]");
            query.Append("\t\t    ,[dhData_Criacao]");
            query.Append("\t\t)");
            query.Append("      OUTPUT INSERTED.inCodigo VALUES");
            query.Append("         (");
            // The stored key is worked out inside the statement. UPDLOCK with HOLDLOCK keeps the
            // range locked while MAX is read, so two inserts running at once in transactions can't
            // both take the same next number.
            query.Append("           (SELECT ISNULL(MAX(inCodigo),0) + 1 FROM tbWeb_Viaturas_Documentos_Temp WITH (UPDLOCK, HOLDLOCK))");
            query.Append("\t\t    ,@teMatricula");
            query.Append("          ,@byOperador");
            query.Append("\t\t    ,@inDocumento_Numero");
            query.Append("\t\t    ,@teDocumento_Tipo");
            query.Append("\t\t    ,@dhData_Criacao");
            query.Append("       )");
            // Runs in the same batch after the insert, passing the table name.
            query.Append("EXEC WebTrataCamposNulls 'tbWeb_Viaturas_Documentos_Temp'");
            
            var parametros = new List<Connection.ParametrosSql>()
                {
                    new Connection.ParametrosSql("@inCodigo", inCodigo),
					new Connection.ParametrosSql("@teMatricula", model.teMatricula),
					new Connection.ParametrosSql("@byOperador", model.byOperador),
					new Connection.ParametrosSql("@inDocumento_Numero", model.inDocumento_Numero),
					new Connection.ParametrosSql("@teDocumento_Tipo", model.teDocumento_Tipo),
					new Connection.ParametrosSql("@dhData_Criacao", model.dhData_Criacao),
                };

            try
            {
                // OUTPUT INSERTED.inCodigo makes the first cell of the first table the key that
                // was actually stored.
                inCodigo = Convert.ToInt32(coneccao.GetRegistos(query.ToString(), parametros).Tables[0].Rows[0][0]);
                saiM = "OK";
                return inCodigo;
            }
            catch (Exception ex)
            {
                saiM = "Erro - " + ex.Message;
                // Zero means failure here, because stored keys start at 1.
                return 0;
            }
        }

        private int GetMaxInCodigo()
        {
            // ISNULL turns an empty table's MAX into 0, so the first key is 1. A table whose
            // maximum is 7 gives 8.
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbWeb_Viaturas_Documentos_Temp")) + 1;
        }
	}
}
