/*
 * Reads, inserts and updates rows of the tbFuncionarios table through one Connection built per
 * instance. DevolveRegistos loads a SQL template from a file, replaces each filter placeholder
 * with an AND clause or with nothing, then adds ordering and optional paging, and maps each
 * returned row to a tbFuncionarios_Model. AdicionaRegisto picks the next byCodigo with
 * GetMaxByCodigo before inserting. AlteraRegisto rewrites every column except byCodigo for the row
 * whose byCodigo matches the model's. Both write methods report through an out message and a
 * return value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;

namespace Dal.Zensazo
{
    public class tbFuncionarios_Dal
    {
        /// <summary>
        /// Used by every query and command of this instance; it is created from the bd string in
        /// the constructor.
        /// </summary>
        Connection coneccao;
        public tbFuncionarios_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at ficheiro, which is the SQL template that
        /// DevolveRegistos fills in; a relative path resolves against the process's current
        /// directory.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder s = new StringBuilder();
            System.IO.StreamReader f = new System.IO.StreamReader(ficheiro);
            s.Append(f.ReadToEnd());
            f.Close();

            return s.ToString();
        }

        public List<Model.Gestoc.tbFuncionarios_Model> DevolveRegistos(int idFuncionario, int inGrupo, string nomeFuncionario, int byFilial, bool? loInactivo, int? pagina, int? numeroRegistos,bool?loVendedor, string ficheiro)
        {
            // Holds the clause built for the current filter; each branch writes it before use, and
            // it starts empty, so the first += gives the same result as =.
            string ind = "";
            List<Connection.ParametrosSql> listaParam = new List<Connection.ParametrosSql>();

            string query = QueryPrincipal(ficheiro);
            //Os filtros
            if (idFuncionario > 0)
            {
                ind += "   AND tbFuncionarios.byCodigo= @byCodigo ";
                // The clause itself contains the @byCodigo name, so after this Replace the
                // placeholder becomes a real SQL parameter bound by the entry added below; with no
                // filter it collapses to empty text.
                query = query.Replace("@byCodigo", ind);

                listaParam.Add(new Connection.ParametrosSql("@byCodigo", idFuncionario));
            }
            else
                query = query.Replace("@byCodigo", "");

            if (inGrupo > 0)
            {
                ind = "   AND tbFuncionarios.inGrupo= @inGrupo ";
                query = query.Replace("@inGrupo", ind);

                listaParam.Add(new Connection.ParametrosSql("@inGrupo", inGrupo));
            }
            else
                query = query.Replace("@inGrupo", "");

            if (!string.IsNullOrEmpty(nomeFuncionario))
            {
                // Matches any name that contains the given text, e.g. 'ana' matches 'Mariana'; the
                // value goes in as a parameter and the wildcards are joined to it inside SQL.
                ind = "   AND tbFuncionarios.teNome like '%'+@teNome+'%' ";
                query = query.Replace("@teNome", ind);

                listaParam.Add(new Connection.ParametrosSql("@teNome", nomeFuncionario));
            }
            else
                query = query.Replace("@teNome", "");

            if (byFilial > 0)
            {
                ind = "   AND tbFuncionarios.byFilial= @byFilial ";
                query = query.Replace("@byFilial", ind);

                listaParam.Add(new Connection.ParametrosSql("@byFilial", byFilial));
            }
            else
                query = query.Replace("@byFilial", "");

            if (loInactivo.HasValue)
            {
                ind = "   AND tbFuncionarios.loInactivo like '%'+@loInativo+'%' ";
                query = query.Replace("@loInativo", ind);

                // The flag is sent as the string "1" or "0" and compared with LIKE, so true keeps
                // the rows whose loInactivo text contains 1.
                listaParam.Add(new Connection.ParametrosSql("@loInativo", loInactivo == true ? "1" : "0"));
            }
            else
                query = query.Replace("@loInativo", "");

            if (loVendedor.HasValue)
            {
                ind = "   AND tbFuncionarios.loVendedor like '%'+@loVendedor+'%' ";
                query = query.Replace("@loVendedor", ind);

                listaParam.Add(new Connection.ParametrosSql("@loVendedor", loVendedor == true ? "1" : "0"));
            }
            else
                query = query.Replace("@loVendedor", "");

            // Added on every call because the OFFSET clause below needs an ORDER BY in SQL Server,
            // and a fixed order keeps the pages consistent between calls.
            query += " ORDER BY tbFuncionarios.byCodigo ";
            // Paging applies only when both values are given and positive; otherwise every
            // matching row is returned.
            if (pagina != null && numeroRegistos != null && pagina > 0 && numeroRegistos > 0)
            {
                // Pages count from 1: pagina 3 with numeroRegistos 20 becomes 2, numlinha is 40,
                // and the query skips 40 rows and fetches the next 20.
                pagina = pagina - 1;
                int numlinha = (int)pagina * (int)numeroRegistos;
                query += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", numlinha, numeroRegistos);

                // With paging, each row carries in Total the count of all rows that match the
                // filters before OFFSET trims them; without paging, Total is 0.
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
                query = query.Replace("@paginado", "0 Total");

            // Only the first result table is read. Each DataRow goes to the model constructor, and
            // an empty result gives an empty list.
            return coneccao.GetRegistos(query, listaParam).Tables[0].AsEnumerable().Select
                (tabela => new Model.Gestoc.tbFuncionarios_Model(tabela)).ToList();
        }

        /// <summary>
        /// Inserts the model as a new row under the next free code and returns that code with saiM
        /// set to "OK". If the command fails, it returns 0 and saiM holds "Erro - " plus the
        /// exception message.
        /// </summary>
        public int AdicionaRegisto(Model.Gestoc.tbFuncionarios_Model model, out string saiM)
        {
            // Comes from a separate query run before the INSERT, and any value in model.byCodigo
            // is ignored.
            int byCodigo = GetMaxByCodigo();
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO tbFuncionarios");
            sb.Append("      (");
            sb.Append("           [byCodigo]");
            sb.Append("\t\t    ,[teNome]");
            sb.Append("          ,[teMorada]");
            sb.Append("\t\t    ,[teTelefone]");
            sb.Append("\t\t    ,[loVendedor]");
            sb.Append("\t\t    ,[moSalEncontro]");
            sb.Append("\t\t    ,[inLocalidade]");
            sb.Append("\t\t    ,[inCodigo_Postal]");
            sb.Append("\t\t    ,[dhData_Nascimento]");
            sb.Append("\t\t    ,[inServico]");
            sb.Append("\t\t    ,[byFilial]");
            sb.Append("\t\t    ,[teCodigo_Barras]");
            sb.Append("\t\t    ,[teConta]");
            sb.Append("\t\t    ,[inTipo]");
            sb.Append("\t\t    ,[loInactivo]");
            sb.Append("\t\t    ,[inMoeda]");
            sb.Append("\t\t    ,[moPreco_Custo]");
            sb.Append("\t\t    ,[teMail]");
            sb.Append("\t\t    ,[inGrupo]");
            sb.Append("\t\t    ,[inNumeroDiasFerias]");
            sb.Append("\t\t)");
            sb.Append("      VALUES");
            sb.Append("         (");
            sb.Append("           @byCodigo");
            sb.Append("\t\t    ,@teNome");
            sb.Append("          ,@teMorada");
            sb.Append("\t\t    ,@teTelefone");
            sb.Append("\t\t    ,@loVendedor");
            sb.Append("\t\t    ,@moSalEncontro");
            sb.Append("\t\t    ,@inLocalidade");
            sb.Append("\t\t    ,@inCodigo_Postal");
            sb.Append("\t\t    ,@dhData_Nascimento");
            sb.Append("\t\t    ,@inServico");
            sb.Append("\t\t    ,@byFilial");
            sb.Append("\t\t    ,@teCodigo_Barras");
            sb.Append("\t\t    ,@teConta");
            sb.Append("\t\t    ,@inTipo");
            sb.Append("\t\t    ,@loInactivo");
            sb.Append("\t\t    ,@inMoeda");
            sb.Append("\t\t    ,@moPreco_Custo");
            sb.Append("\t\t    ,@teMail");
            sb.Append("\t\t    ,@inGrupo");
            sb.Append("\t\t    ,@inNumeroDiasFerias");
            sb.Append("         )");
            // Runs in the same command text right after the INSERT, with the table name as its
            // argument.
            sb.Append("EXEC WebTrataCamposNulls 'tbFuncionarios'");

            // Holds one entry for each of the 20 placeholders in the VALUES list, and the names
            // must match exactly.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
                new Connection.ParametrosSql("@byCodigo", byCodigo)
                   ,new Connection.ParametrosSql("@teNome", model.teNome)
                   , new Connection.ParametrosSql("@teMorada",model.teMorada)
                   , new Connection.ParametrosSql("@teTelefone",model.teTelefone)
                   , new Connection.ParametrosSql("@loVendedor", model.loVendedor)
                   , new Connection.ParametrosSql("@moSalEncontro",model.moSalEncontro)
                   , new Connection.ParametrosSql("@inLocalidade",model.inLocalidade)
                   , new Connection.ParametrosSql("@inCodigo_Postal",model.inCodigo_Postal)
                   , new Connection.ParametrosSql("@dhData_Nascimento",model.dhData_Nascimento)
                   , new Connection.ParametrosSql("@inServico",model.inServico)
                   , new Connection.ParametrosSql("@byFilial",model.byFilial)
                   , new Connection.ParametrosSql("@teCodigo_Barras",model.teCodigo_Barras)
                   , new Connection.ParametrosSql("@teConta",model.teConta)
                   , new Connection.ParametrosSql("@inTipo",model.inTipo)
                   , new Connection.ParametrosSql("@loInactivo",model.loInactivo)
                   , new Connection.ParametrosSql("@inMoeda",model.inMoeda)
                   , new Connection.ParametrosSql("@moPreco_Custo",model.moPreco_Custo)                
                   , new Connection.ParametrosSql("@teMail",model.teMail)                
                   , new Connection.ParametrosSql("@inGrupo",model.inGrupo) 
                   , new Connection.ParametrosSql("@inNumeroDiasFerias",model.inNumeroDiasFerias)
            };
            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiM = "OK";
                return byCodigo;
            }
            catch (Exception erro)
            {
                // Any exception from the command becomes the message and the 0 return value, so
                // callers must check them.
                saiM = "Erro - " + erro.Message;
                return 0;
            }
        }

        /// <summary>
        /// Overwrites every column except byCodigo on the row whose byCodigo equals model.byCodigo.
        /// It returns true with saiM "OK" when the command runs without an exception, and otherwise
        /// false with "Erro - " plus the message.
        /// </summary>
        public bool AlteraRegisto(Model.Gestoc.tbFuncionarios_Model model, out string saiM)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE tbFuncionarios");
            sb.Append("\t\t    SET teNome = @teNome");
            sb.Append("          , teMorada = @teMorada");
            sb.Append("\t\t    , teTelefone=@teTelefone");
            sb.Append("\t\t    , loVendedor=@loVendedor");
            sb.Append("\t\t    , moSalEncontro=@moSalEncontro");
            sb.Append("\t\t    , inLocalidade=@inLocalidade");
            sb.Append("\t\t    , inCodigo_Postal=@inCodigo_Postal");
            sb.Append("\t\t    , dhData_Nascimento=@dhData_Nascimento");
            sb.Append("\t\t    , inServico=@inServico");
            sb.Append("\t\t    , byFilial=@byFilial");
            sb.Append("\t\t    , teCodigo_Barras=@teCodigo_Barras");
            sb.Append("\t\t    , teConta=@teConta");
            sb.Append("\t\t    , inTipo=@inTipo");
            sb.Append("\t\t    , loInactivo=@loInactivo");
            sb.Append("\t\t    , inMoeda=@inMoeda");
            sb.Append("\t\t    , moPreco_Custo=@moPreco_Custo");
            sb.Append("\t\t    , teMail=@teMail");
            sb.Append("\t\t    , inGrupo=@inGrupo");
            sb.Append("\t\t    , inNumeroDiasFerias=@inNumeroDiasFerias");
            sb.Append("\t\t    WHERE byCodigo=@byCodigo");

            // @byCodigo is bound only for the WHERE clause; the 19 data parameters that follow are
            // the same as in AdicionaRegisto.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
                new Connection.ParametrosSql("@byCodigo", model.byCodigo)
                   ,new Connection.ParametrosSql("@teNome", model.teNome)
                   , new Connection.ParametrosSql("@teMorada",model.teMorada)
                   , new Connection.ParametrosSql("@teTelefone",model.teTelefone)
                   , new Connection.ParametrosSql("@loVendedor", model.loVendedor)
                   , new Connection.ParametrosSql("@moSalEncontro",model.moSalEncontro)
                   , new Connection.ParametrosSql("@inLocalidade",model.inLocalidade)
                   , new Connection.ParametrosSql("@inCodigo_Postal",model.inCodigo_Postal)
                   , new Connection.ParametrosSql("@dhData_Nascimento",model.dhData_Nascimento)
                   , new Connection.ParametrosSql("@inServico",model.inServico)
                   , new Connection.ParametrosSql("@byFilial",model.byFilial)
                   , new Connection.ParametrosSql("@teCodigo_Barras",model.teCodigo_Barras)
                   , new Connection.ParametrosSql("@teConta",model.teConta)
                   , new Connection.ParametrosSql("@inTipo",model.inTipo)
                   , new Connection.ParametrosSql("@loInactivo",model.loInactivo)
                   , new Connection.ParametrosSql("@inMoeda",model.inMoeda)
                   , new Connection.ParametrosSql("@moPreco_Custo",model.moPreco_Custo)
                   , new Connection.ParametrosSql("@teMail",model.teMail)
                   , new Connection.ParametrosSql("@inGrupo",model.inGrupo)
                   , new Connection.ParametrosSql("@inNumeroDiasFerias",model.inNumeroDiasFerias)
                };
            try
            {
                coneccao.SetExecuta(sb.ToString(), parametros);
                saiM = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiM = "Erro - " + erro.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the highest byCodigo plus one. ISNULL turns an empty table's NULL into 0, so the
        /// first code is 1, and int.Parse throws on text that is not an integer.
        /// </summary>
        int GetMaxByCodigo()
        {

            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(byCodigo),0) from tbFuncionarios")) + 1;
        }


    }
}
