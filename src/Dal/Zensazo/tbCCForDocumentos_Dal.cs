/*
 * Reads and updates rows of tbCCForDocumentos through one Connection, which the constructor builds
 * from the bd name and every method shares. The three listing methods read a SQL template from a
 * file and replace its @teCodigo marker with a filter clause or with nothing. They then turn each
 * row of the first result table into a tbCCForDocumentos_Model. Two of them run
 * SPtbCCCliDocumentosLock after the read, ValidaDocumentoBloqueado reads the lock flag, and
 * DesbloqueiaDocumento and AlteraRegisto run SPtbCCCliDocumentosUnLock. Errors inside each try
 * block come back as an empty list, false or -1, but reading the template file happens before the
 * try and can still throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Model.Gestoc;
using System.Data;
using System.IO;
using System.Linq;

namespace Dal.Zensazo
{
    public class tbCCForDocumentos_Dal
    {
        /// <summary>
        /// Created once per instance, so every query made by one instance goes to the database
        /// named in the constructor.
        /// </summary>
        private Connection coneccao;

        public tbCCForDocumentos_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at the given path. Callers treat this text as a SQL
        /// template and replace its marker tokens with string Replace.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var sb = new StringBuilder();
            var sr = new StreamReader(ficheiro);
            sb.Append(sr.ReadToEnd());
            sr.Close();
            return sb.ToString();
        }

        public List<tbCCForDocumentos_Model> DevolveRegistos(string teCodigo, string ficheiro)
        {
            var filtro = "";
            var parametros = new List<Connection.ParametrosSql>();
            var query = this.QueryPrincipal(ficheiro);

            // Replace swaps every occurrence of the marker for a clause that itself contains
            // @teCodigo, so the parameter is added only when that clause is present. For example,
            // the code FA inserts "AND tbCCForDocumentos.teCodigo = @teCodigo" and binds FA. A
            // null or empty code removes the marker, and the template runs without this filter.
            if (!String.IsNullOrEmpty(teCodigo))
            {
                filtro = "   AND tbCCForDocumentos.teCodigo = @teCodigo ";
                query = query.Replace("@teCodigo", filtro);
                parametros.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            }
            else
            {
                query = query.Replace("@teCodigo", "");
            }
            
            try
            {
                // Any exception from the query or from building a model gives an empty list, so a
                // caller cannot tell a failure from a code that matches nothing.
                return this.coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(tabela => new tbCCForDocumentos_Model(tabela)).ToList();
            }
            catch (Exception)
            {
                return new List<tbCCForDocumentos_Model>();
            }
            
        }

        /// <summary>
        /// Reads the first column of the first tbCCForDocumentosLock row for the code, sending null
        /// as an empty string, and parses it with bool.Parse. It returns false when there is no
        /// row, when the value is not "True" or "False" (a DBNull becomes "" and fails to parse),
        /// or when any error occurs.
        /// </summary>
        public bool ValidaDocumentoBloqueado(string codigo)
        {
            var query = " SELECT lock FROM tbCCForDocumentosLock WHERE teCodigo=@teCodigo";
            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@teCodigo", codigo ?? ""));

            try
            {
                var coceita = coneccao.GetRegistos(query, parametros);
                var tabela = coceita.Tables[0];

                if (tabela.Rows.Count == 0)
                {
                    return false;
                }

                var validar = tabela.Rows[0].ItemArray[0].ToString();

                return bool.Parse(validar);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Filters the same way as DevolveRegistos. After the read it runs SPtbCCCliDocumentosLock
        /// for the code, with an empty string when the code is null. The rows are read before the
        /// procedure runs, so if the procedure throws, the rows already read are dropped and an
        /// empty list is returned.
        /// </summary>
        public List<tbCCForDocumentos_Model> DevolveRegistosNumeradores(string teCodigo, string ficheiro)
        {
            var filtro = "";
            var parametros = new List<Connection.ParametrosSql>();
            var query = this.QueryPrincipal(ficheiro);
            if (!String.IsNullOrEmpty(teCodigo))
            {
                filtro = "   AND tbCCForDocumentos.teCodigo = @teCodigo ";
                query = query.Replace("@teCodigo", filtro);
                parametros.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            }
            else
            {
                query = query.Replace("@teCodigo", "");
            }
            try
            {
                var rInfo = this.coneccao.GetRegistos(query, parametros);
                coneccao.SetExecuta("EXEC SPtbCCCliDocumentosLock @teCodigo", new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@teCodigo", teCodigo ?? "") });
                return rInfo.Tables[0].AsEnumerable().Select(tabela => new tbCCForDocumentos_Model(tabela)).ToList();
            }
            catch (Exception ex)
            {
                return new List<tbCCForDocumentos_Model>();
            }
        }

        /// <summary>
        /// Converts byTipo from the first matching row to int. It returns -1 when nothing matches
        /// (First throws on an empty sequence), when the value cannot be converted, or when the
        /// query fails.
        /// </summary>
        public int DevolveNivelDocumento_PorCodigo(string teCodigo)
        {   
            var query = "SELECT byTipo FROM tbCCForDocumentos WHERE teCodigo=@teCodigo";
            var parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            try
            {
                return Convert.ToInt32(this.coneccao.GetRegistos(query, parametros).Tables[0].AsEnumerable().Select(dataRow => dataRow["byTipo"]).First());
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns true as soon as SetExecuta returns without throwing. Unlike the lock calls
        /// above, a null code is passed through as it is, not changed to an empty string.
        /// </summary>
        public bool DesbloqueiaDocumento(string codigo)
        {
            try
            {
                var query = @" EXEC SPtbCCCliDocumentosUnLock @teCodigo";
                var parametros = new List<Connection.ParametrosSql>();

                parametros.Add(new Connection.ParametrosSql("@teCodigo", codigo));
                coneccao.SetExecuta(query, parametros);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Writes the numerator fields for the model's teCodigo and runs the unlock procedure in
        /// the same command text, so a successful save also runs SPtbCCCliDocumentosUnLock.
        /// inNumerador is sent as its string form. saiMensagem is "OK" on success, or "Erro - "
        /// followed by the exception message.
        /// </summary>
        public bool AlteraRegisto(tbCCForDocumentos_Model modelo, out String saiMensagem)
        {
            var resultado = false;
            saiMensagem = "";

            try
            {
                var query = "UPDATE tbCCForDocumentos SET inNumerador = @inNumerador, teNumExterno = @teNumExterno, teFiliais_Numeradores = @teFiliais_Numeradores WHERE teCodigo = @teCodigo; EXEC SPtbCCCliDocumentosUnLock @teCodigo";
                var parametros = new List<Connection.ParametrosSql>();

                parametros.Add(new Connection.ParametrosSql("@inNumerador", modelo.inNumerador.ToString()));
                parametros.Add(new Connection.ParametrosSql("@teNumExterno", modelo.teNumExterno));
                parametros.Add(new Connection.ParametrosSql("@teFiliais_Numeradores", modelo.teFiliais_Numeradores));
                parametros.Add(new Connection.ParametrosSql("@teCodigo", modelo.teCodigo));

                coneccao.SetExecuta(query, parametros);

                resultado = true;
                saiMensagem = "OK";
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - "+ex.Message;
            }

            return resultado;
        }

        /// <summary>
        /// Matches rows whose teIntegracao_Interna_Documentos contains ";" directly followed by the
        /// code. For example, code FA gives LIKE '%;FA%', which matches "X;FA;" and also ";FAB".
        /// Afterwards it runs the same lock procedure with the same code, reading before locking as
        /// DevolveRegistosNumeradores does.
        /// </summary>
        public List<tbCCForDocumentos_Model> DevolveRegistosIntegracaoInterna(string teCodigo, string ficheiro)
        {
            var filtro = "";
            var parametros = new List<Connection.ParametrosSql>();
            
            var query = this.QueryPrincipal(ficheiro);

            if (!String.IsNullOrEmpty(teCodigo))
            {
                filtro = filtro + "  AND tbCCForDocumentos.teIntegracao_Interna_Documentos like '%;' + @teCodigo + '%'";
                query = query.Replace("@teCodigo", filtro);
                parametros.Add(new Connection.ParametrosSql("@teCodigo", teCodigo));
            }
            else
            {
                query = query.Replace("@teCodigo", "");
            }

            try
            {
                var rInfo = this.coneccao.GetRegistos(query, parametros);
                coneccao.SetExecuta("EXEC SPtbCCCliDocumentosLock @teCodigo", new List<Connection.ParametrosSql> { new Connection.ParametrosSql("@teCodigo", teCodigo ?? "") });
                return rInfo.Tables[0].AsEnumerable().Select(tabela => new tbCCForDocumentos_Model(tabela)).ToList();
            }
            catch (Exception)
            {
                return new List<tbCCForDocumentos_Model>();
            }

        }

    }
}
