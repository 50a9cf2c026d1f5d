/*
 * Reads and writes tbCabecalhos_checklist rows, each picked out by document type, document number
 * and vehicle part. DevolveRegistos loads a SQL template through QueryPrincipal, fills its three
 * placeholders with optional filters and maps the rows to tbCabecalhos_checklist_Model. The other
 * methods build fixed INSERT, UPDATE and DELETE statements and pass them to SetExecuta on the
 * shared Connection. The write methods catch any exception and report it through the out message
 * instead of throwing, so callers must check the bool result.
 */
using static Dal.Connection;
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbCabecalhos_checklist_Dal
    {
        private Connection coneccao;

        public tbCabecalhos_checklist_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        // Códigos são usados para pesquisa
        public List<tbCabecalhos_checklist_Model> DevolveRegistos(string teDocumento_tipo, int inDocumento_Numero, int inParteViatura, string ficheiro)
        {
            string filtro = "";
            var parametros = new List<ParametrosSql>();

            var query = QueryPrincipal(ficheiro);

            // A null, empty or whitespace-only type leaves the token empty, so no type filter is
            // applied.
            if (!string.IsNullOrWhiteSpace(teDocumento_tipo))
            {
                filtro += " AND tbCabecalhos_checklist.teDocumento_tipo = @teDocumento_tipo";
                query = query.Replace("@teDocumento_tipo", filtro);
                parametros.Add(new ParametrosSql("@teDocumento_tipo", teDocumento_tipo));
            }
            else
                query = query.Replace("@teDocumento_tipo", "");

            // Only a positive number filters the results, and the part filter below follows the
            // same rule. Zero or a negative value removes the token.
            if (inDocumento_Numero > 0)
            {
                filtro += " AND tbCabecalhos_checklist.inDocumento_Numero = @inDocumento_Numero";
                query = query.Replace("@inDocumento_Numero", filtro);
                parametros.Add(new ParametrosSql("inDocumento_Numero", inDocumento_Numero.ToString()));
            }
            else
                query = query.Replace("@inDocumento_Numero", "");


            if (inParteViatura > 0)
            {
                filtro += " AND tbCabecalhos_checklist.inParteViatura = @inParteViatura";
                query = query.Replace("@inParteViatura", filtro);
                parametros.Add(new ParametrosSql("@inParteViatura", inParteViatura.ToString()));
            }
            else
                query = query.Replace("@inParteViatura", "");


            var dt = coneccao.GetRegistos(query, parametros);

            // Each row of the first returned table becomes one model through its DataRow
            // constructor. If no rows match, the result is an empty list.
            return dt.Tables[0].AsEnumerable().Select((DataRow tabela) =>
            {
                return new tbCabecalhos_checklist_Model(tabela);
            }).ToList();
        }

        /// <summary>
        /// Returns the full text of the template file, leaving the placeholders for DevolveRegistos
        /// to replace.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            System.IO.StreamReader reader = new System.IO.StreamReader(ficheiro);

            query.Append(reader.ReadToEnd());

            reader.Close();

            return query.ToString();
        }

        /// <summary>
        /// Inserts one header from the model's four fields, then calls the WebTrataCamposNulls
        /// procedure on the same table. On success it returns true with "OK"; on failure it returns
        /// false with "Erro - " followed by the exception message.
        /// </summary>
        public bool AdicionaRegisto(tbCabecalhos_checklist_Model cabecalho_checklist, out string saiMensagem)
        {
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            query.Append("INSERT INTO [tbCabecalhos_checklist]");
            query.Append("      (");
            query.Append("           [teDocumento_tipo]");
            query.Append("		    ,[inDocumento_Numero]");
            query.Append("          ,[inParteViatura]");
            query.Append("          ,[teObservacoes]");
            query.Append("		)");
            query.Append("      VALUES");
            query.Append("         (");
            query.Append("		        @teDocumento_tipo");
            query.Append("		       ,@inDocumento_Numero");
            query.Append("             ,@inParteViatura");
            query.Append("		       ,@teObservacoes");
            query.Append("         )");
            // This call is added to the same command text, so the INSERT and the procedure call
            // reach the database in a single SetExecuta call.
            query.Append("EXEC WebTrataCamposNulls 'tbCabecalhos_checklist'");

            var parameters = new List<ParametrosSql>();

            parameters.Add(new ParametrosSql("@teDocumento_tipo", cabecalho_checklist.teDocumento_tipo));
            parameters.Add(new ParametrosSql("@inDocumento_Numero", cabecalho_checklist.inDocumento_Numero.ToString()));
            parameters.Add(new ParametrosSql("@inParteViatura", cabecalho_checklist.inParteViatura.ToString()));
            parameters.Add(new ParametrosSql("@teObservacoes", cabecalho_checklist.teObservacoes));

            try
            {
                coneccao.SetExecuta(query.ToString(), parameters);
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
        /// Changes only teObservacoes, on the rows whose type, number and part all equal the
        /// model's. The key fields themselves are never updated.
        /// </summary>
        public bool AtualizaParteViaturaInfo(tbCabecalhos_checklist_Model cabecalho_checklist, out string saiMensagem)
        {
            saiMensagem = "0";

            System.Text.StringBuilder query = new System.Text.StringBuilder();
            // The fragments are joined with no separator, so each one starts with whitespace to
            // keep the SQL keywords apart.
            query.Append("UPDATE tbCabecalhos_checklist");
            query.Append("      SET");
            query.Append("          teObservacoes = @teObservacoes");
            query.Append("		WHERE");
            query.Append("		        teDocumento_tipo = @teDocumento_tipo");
            query.Append("		        AND inDocumento_Numero = @inDocumento_Numero");
            query.Append("              AND inParteViatura = @inParteViatura");

            var parameters = new List<ParametrosSql>();

            parameters.Add(new ParametrosSql("@teDocumento_tipo", cabecalho_checklist.teDocumento_tipo));
            parameters.Add(new ParametrosSql("@inDocumento_Numero", cabecalho_checklist.inDocumento_Numero.ToString()));
            parameters.Add(new ParametrosSql("@inParteViatura", cabecalho_checklist.inParteViatura.ToString()));
            parameters.Add(new ParametrosSql("@teObservacoes", cabecalho_checklist.teObservacoes));

            // True only means SetExecuta returned without an exception. The number of rows changed
            // is not checked here.
            try
            {
                coneccao.SetExecuta(query.ToString(), parameters);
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
        /// Deletes the rows that match the model's type, number and part. The model's teObservacoes
        /// is not used.
        /// </summary>
        public bool ApagaParteViatura(tbCabecalhos_checklist_Model cabecalho_checklist, out string saiMensagem)
        {
            saiMensagem = "0";
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            query.Append("DELETE FROM tbCabecalhos_checklist");
            query.Append("		WHERE");
            query.Append("		        teDocumento_tipo = @teDocumento_tipo");
            query.Append("		        AND inDocumento_Numero = @inDocumento_Numero");
            query.Append("              AND inParteViatura = @inParteViatura");

            var parameters = new List<ParametrosSql>();

            parameters.Add(new ParametrosSql("@teDocumento_tipo", cabecalho_checklist.teDocumento_tipo));
            parameters.Add(new ParametrosSql("@inDocumento_Numero", cabecalho_checklist.inDocumento_Numero));
            parameters.Add(new ParametrosSql("@inParteViatura", cabecalho_checklist.inParteViatura));

            // Errors are reported the same way as in the other write methods: false plus "Erro - "
            // and the message, with no exception leaving the method.
            try
            {
                coneccao.SetExecuta(query.ToString(), parameters);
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
