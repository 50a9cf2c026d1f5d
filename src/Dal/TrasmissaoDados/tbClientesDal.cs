/*
 * Builds client queries from a SQL template file whose placeholders (@inCodigo, @teDescricao,
 * @teContacto, @teContribuinte, @loInativo, @teNomeCliente, @paginado) are each replaced by a
 * filter clause or by nothing. Extra filters, ORDER BY and paging are then appended. Two write
 * methods report through an out message: AlteraRegisto updates contact fields and sets the
 * data-transmission flag. CriaRegistoTemporario replaces a client's temporary row with an image
 * file loaded through OPENROWSET BULK. Both return false with "Erro - " and the exception text on
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;


namespace Dal.TrasmissaoDados
{
    public class tbClientesDal
    {

        private Connection coneccao;
        public tbClientesDal(string bd)
        {
            this.coneccao = new Connection(bd);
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
        /// Allows only letters, digits, underscore, space, comma and period. Any other character
        /// makes the sort fall back to inCodigo.
        /// </summary>
        private static bool CampoOrdenacaoValido(string campo)
        {
            return campo.All(c => char.IsLetterOrDigit(c) || c == '_' || c == ' ' || c == ',' || c == '.');
        }

        public List<Model.Zensazo.tbClientes_Model> DevolveRegistos(string nome, int id, string nif, int? pagina, int? numeroRegistos, bool? inativo, string contacto,
            string campoOrdenacao, bool? autorizoDados, string ficheiro)
        {
            string comando = "";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            if (id > 0)
            {

                comando = "   AND tbClientes.inCodigo= @inCodigo ";
                // The placeholder is replaced by a clause that contains the same name. Replace
                // does one pass over the original text, so "@inCodigo" survives as the bound
                // parameter.
                query = query.Replace("@inCodigo", comando);
                parametros.Add(new Connection.ParametrosSql("@inCodigo", id.ToString()));
            }
            else
                query = query.Replace("@inCodigo", "");

            if (!string.IsNullOrEmpty(nome))
            {
                // Spaces are stripped from the term and from each compared column, so "123 456"
                // matches a stored "123456" in any of the six fields.
                nome = nome.Replace(" ", "");
                comando = "   AND (replace(tbClientes.teNome,' ','') like '%'+@teDescricao+'%' OR replace(tbClientes.teSegundo_Nome,' ','') like '%'+@teDescricao+'%' OR replace(tbClientes.teContribuinte,' ','') like '%'+@teDescricao+'%' OR replace(tbClientes.teContacto,' ','') LIKE '%'+@teDescricao+'%' OR replace(tbClientes.teTelefone,' ','') LIKE '%'+@teDescricao+'%' OR replace(tbClientes.teSMS,' ','') LIKE '%'+@teDescricao+'%') ";
                query = query.Replace("@teDescricao", comando);
                query = query.Replace("@teContacto", "");
                parametros.Add(new Connection.ParametrosSql("@teDescricao", nome));
            }
            else
            {
                query = query.Replace("@teDescricao", "");
                query = query.Replace("@teContacto", "");

            }

            if (!string.IsNullOrEmpty(nif))
            {
                comando = " AND tbClientes.teContribuinte = @teContribuinte";
                query = query.Replace("@teContribuinte", comando);
                parametros.Add(new Connection.ParametrosSql("@teContribuinte", nif));
            }
            else
            {
                query = query.Replace("@teContribuinte", "");
            }

            if (inativo != null)
            {
                comando = "   AND tbClientes.loInactivo like '%'+@loInativo+'%' ";
                query = query.Replace("@loInativo", comando);
                // loInactivo is compared with LIKE against '%1%' or '%0%'.
                parametros.Add(new Connection.ParametrosSql("@loInativo", inativo.Value ? "1" : "0"));
            }
            else
            { query = query.Replace("@loInativo", ""); }

            // Only an explicit false adds this filter; null and true leave the results unfiltered
            // by consent.
            if ((autorizoDados != null) && !(autorizoDados.Value))
            {
                query = query + " AND tbClientes.loAutorizo_Transmissao_Dados=0";
            }

            if (string.IsNullOrEmpty(nome) && id == 0)
            {
                // With no name and no id, results are limited to clients created or changed since
                // the start of today's local date, written as a 'yyyy-MM-dd' literal.
                query = query + " AND ( tbClientes.dhData_Criacao >='" + DateTime.Now.ToString("yyyy-MM-dd") + "' OR  tbClientes.dhAlteracao_Data>='" + DateTime.Now.ToString("yyyy-MM-dd") + "' ) ";

            }

            query = query.Replace("@teNomeCliente", "");
            // Only the first sort field gets the tbClientes prefix. "teNome, inCodigo" becomes
            // "ORDER BY tbClientes.teNome, inCodigo".
            query = query + " ORDER BY tbClientes." + (string.IsNullOrEmpty(campoOrdenacao) || !CampoOrdenacaoValido(campoOrdenacao) ? "inCodigo" : campoOrdenacao);
            // Paging needs both values above zero. Page 3 of 20 gives OFFSET 40 ROWS FETCH NEXT
            // 20. OFFSET relies on the ORDER BY just appended, and @paginado becomes a windowed
            // total count; otherwise every row returns with Total 0.
            if ((pagina != null) && (numeroRegistos != null) && (pagina > 0) && (numeroRegistos > 0))
            {
                pagina--;
                int rowsExclude = pagina.Value * numeroRegistos.Value;
                query += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", rowsExclude, numeroRegistos);
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                query = query.Replace("@paginado", "0 Total");

            var tabelaReturn = this.coneccao.GetRegistos(query.ToString(), parametros);
            return tabelaReturn.Tables[0]
                .AsEnumerable()
                .Select(tabela => new Model.Zensazo.tbClientes_Model(tabela)).ToList();
        }

        public bool AlteraRegisto(int inCliente , string teMail,string teSMS,string teTelefone, string imagem, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            query.Append(" UPDATE tbClientes  ");
            query.Append(" SET loAutorizo_Transmissao_Dados=1,dhAlteracao_Data=GETDATE(),teSMS=@teSMS,teTelefone=@teTelefone,teMail=@teMail,teCaminho_Imagem=@teCaminho_Imagem  ");
            // The client id is concatenated into the WHERE clause. Null contact values are stored
            // as empty strings.
            query.Append(" WHERE inCodigo="+inCliente + "  ");
            parametros.Add(new Connection.ParametrosSql("@teSMS", teSMS ?? string.Empty));
            parametros.Add(new Connection.ParametrosSql("@teTelefone", teTelefone ?? string.Empty));
            parametros.Add(new Connection.ParametrosSql("@teMail", teMail ?? string.Empty));
            parametros.Add(new Connection.ParametrosSql("@teCaminho_Imagem", imagem ?? string.Empty));

            try
            {
                this.coneccao.SetExecuta(query.ToString(), parametros);

                saiMensagem = "OK"; return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }

        }

        public bool CriaRegistoTemporario(int inCliente,string caimho, out string saiMensagem)
        {
            StringBuilder query = new StringBuilder();
            // The existing temporary row is removed first so the insert leaves one row per client.
            // If this delete fails, the method returns without inserting.
            query.Append("delete from tbTemp_Clientes where inCodigo="+inCliente);
            try
            {
                this.coneccao.SetExecuta(query.ToString());

                saiMensagem = "OK"; 
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }

            query = new StringBuilder();
            query.Append(" Insert Into tbTemp_Clientes(inCodigo, imImagem) ");
            query.AppendFormat(" Select '{0}', BulkColumn ", inCliente);
            // OPENROWSET BULK reads the path on the database server, and SINGLE_BLOB returns the
            // whole file as one BulkColumn. Single quotes in the path are doubled to keep the
            // literal intact.
            query.Append(" from Openrowset(Bulk '" + (caimho ?? string.Empty).Replace("'", "''") + "', Single_Blob) as Image  ");
    

            try
            {
                this.coneccao.SetExecuta(query.ToString());

                saiMensagem = "OK"; return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
    }
}
