/*
 * Reads and writes tbCodigo_Nomenclatura rows through a Connection built from the bd argument.
 * DevolveRegistos loads an SQL template file and swaps its @inArtigo, @teCodigo and @teDescricao
 * placeholders for filter clauses or empty text. It then orders by teCodigo, optionally pages, and
 * maps the first result table to models. NovoRegisto and ApagaRegisto build fixed parameterised
 * commands. They report the outcome as a bool plus a message, either "OK" or "Erro - " followed by
 * the exception text, and do not let the exception escape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.Gestoc;

namespace Dal.Zensazo {
    public class tbCodigo_Nomenclatura_Dal
    {
        private Connection coneccao;
        public tbCodigo_Nomenclatura_Dal(string bd) {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at path ficheiro unchanged. DevolveRegistos expects
        /// that text to hold the placeholder tokens it replaces.
        /// </summary>
        internal string QueryPrincipal(string ficheiro) {
            StringBuilder ret = new StringBuilder();

            var sr = new StreamReader(ficheiro);
            ret.Append(sr.ReadToEnd());
            sr.Close();

            return ret.ToString();
        }

        public List<tbCodigo_Nomenclatura_Model> DevolveRegistos(int inArtigo, 
                                                                 string teCodigo, 
                                                                 string teDescricao, 
                                                                 int? pagina, 
                                                                 int? numeroRegistos, 
                                                                 string ficheiro) {
           
            string sOp = "";
            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            string Query = QueryPrincipal(ficheiro);

            // A zero or negative inArtigo means no article filter. The placeholder is then
            // replaced by empty text, so no leftover token is sent with the query.
            if (inArtigo > 0) {
                sOp = "   AND tbCodigo_Nomenclatura.inArtigo = @inArtigo ";
                Query = Query.Replace("@inArtigo", sOp);
                param.Add(new Connection.ParametrosSql("@inArtigo", inArtigo.ToString()));
            } else {
                Query = Query.Replace("@inArtigo", "");
            }

            // Each text filter is a substring match. The value is bound as a parameter and wrapped
            // in % wildcards inside SQL, so abc matches xabcy. A null or empty value skips the
            // filter.
            if (!String.IsNullOrEmpty(teCodigo)) {
                sOp = "   AND tbCodigo_Nomenclatura.teCodigo LIKE '%'+@teCodigo+'%' ";
                Query = Query.Replace("@teCodigo", sOp);
                param.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            } else {
                Query = Query.Replace("@teCodigo", "");
            }

            if (!String.IsNullOrEmpty(teDescricao)) {
                sOp = "   AND tbCodigo_Nomenclatura.teDescricao LIKE '%'+@teDescricao+'%' ";
                Query = Query.Replace("@teDescricao", sOp);
                param.Add(new Connection.ParametrosSql("@teDescricao", teDescricao));
            } else {
                Query = Query.Replace("@teDescricao", "");
            }

            // ORDER BY is appended after all placeholders are filled, so the paging added below
            // comes after it and pages follow teCodigo order.
            Query += "   ORDER BY tbCodigo_Nomenclatura.teCodigo   ";
         
            // For example, pagina 2 with numeroRegistos 50 gives OFFSET 50 ROWS FETCH NEXT 50 ROWS
            // ONLY. If either value is null or not positive, all rows are returned with Total set
            // to 0.
            if ((pagina ?? 0) > 0 && (numeroRegistos ?? 0) > 0) {
                pagina--;
                int registo = (int)(pagina * numeroRegistos);
                Query += $" OFFSET {registo} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";
                Query = Query.Replace("@paginado", "Total = COUNT(*) OVER()");
            } else {
                Query = Query.Replace("@paginado", "0 Total");
            }

            return coneccao.GetRegistos(Query, param).Tables[0].AsEnumerable().Select(tabela => {
                return new tbCodigo_Nomenclatura_Model(tabela);
            }).ToList();
        }

        public bool NovoRegisto(tbCodigo_Nomenclatura_Model modelo, out string saiMensagem) {          
            StringBuilder Query = new StringBuilder();
            Query.Append("INSERT INTO tbCodigo_Nomenclatura");
            Query.Append("      (");
            Query.Append("           inArtigo");
            Query.Append("\t\t    ,teCodigo");
            Query.Append("          ,teDescricao");
            Query.Append("          ,loAlterado");
            Query.Append("\t\t)");
            Query.Append("      VALUES");
            Query.Append("         (");
            Query.Append("\t\t        @inArtigo");
            Query.Append("\t\t       ,@teCodigo");
            Query.Append("             ,@teDescricao");
            Query.Append("\t\t       ,@loAlterado");
            Query.Append("         )");
            // The stored procedure call is sent in the same batch as the INSERT, so it runs right
            // after the new row is written.
            Query.Append("EXEC WebTrataCamposNulls 'tbCodigo_Nomenclatura'");

            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            param.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo.ToString()));
            param.Add(new Connection.ParametrosSql("@teCodigo", modelo.teCodigo));
            param.Add(new Connection.ParametrosSql("@teDescricao", modelo.teDescricao));
            // loAlterado is passed boxed as an object, while inArtigo is passed as its string
            // form.
            param.Add(new Connection.ParametrosSql("@loAlterado", (object)modelo.loAlterado));

            // Any exception from the command is caught and turned into a false result and a
            // message, so the caller must check the return value.
            try
            {
                coneccao.SetExecuta(Query.ToString(), param);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        #region Função que apaga registo Código Nomenclatura
        /// <summary>
        /// Função que apaga um registo na tabela tbCodigo_Nomenclatura
        /// </summary>
        public bool ApagaRegisto(int inArtigo, out string saiM)
        {
            //StringBuilder que contem o comando para apagar o registo na tabela escolhida
            StringBuilder Query = new StringBuilder();
            // The only condition is inArtigo, so every nomenclature row of that article is
            // removed, not a single code.
            Query.Append("DELETE FROM tbCodigo_Nomenclatura");
            Query.Append("\t\t    WHERE inArtigo=@inArtigo");

            //Variavel que guarda os parametros a enviar para a função de escrita dos registos na BD
            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql> {
                new Connection.ParametrosSql("@inArtigo", (object)inArtigo)
            };

            try
            {
                //chama o método da classe Conneção que faz as alterações na base de dados "coneccao.SetExecuta"
                coneccao.SetExecuta(Query.ToString(), param);
                saiM = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiM = "Erro - " + erro.Message;
                return false;
            }
        }
        #endregion

    }
}
