/*
 * Reads operator records from the tbOperadores table and checks typed passwords against them. Most
 * queries start from a SQL template read from a file. The template's @teNome, @byNumero and
 * @byCodigo placeholders are each replaced by a WHERE/AND fragment or by nothing. The query then
 * runs through the shared Connection with its parameter list. Password checks encode the typed
 * password with GetEncriptaPasswordGestoc and compare the result to the stored teChave.
 */
using static Dal.Connection;
using Model.GestocSistema;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.GestocSistema
{
    public class tbOperadores_Dal
    {
        /// <summary>
        /// One Connection, built from bd in the constructor, serves every query this instance runs.
        /// </summary>
        private Connection coneccao;
        public tbOperadores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
       
        /// <summary>
        /// Returns the whole file text as the query template. ficheiro must be a readable path: the
        /// public methods' default empty string makes the StreamReader constructor throw.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder strNomeTabela = new StringBuilder();

            StreamReader Ficheiro = new StreamReader(ficheiro);
            strNomeTabela.Append(Ficheiro.ReadToEnd());
            Ficheiro.Close();

            return strNomeTabela.ToString();
        }

        #region METODOS PUBLICOS
        /// <summary>
        /// Devolve os registos da tabela com os campos preenchidos e que podem não pertencer a lá.
        /// </summary>
        /// <returns>Devolve uma colecção de tbOperadores_Model</returns>
        public List<tbOperadores_Model> DevolveRegistos(string teNome = "", int byNumero = 0, int byCodigo = 0, string ficheiro = "")
        {
            string strWhere = "";
            var registos = new List<tbOperadores_Model>();
            List<ParametrosSql> lstParametrosClause = new List<ParametrosSql>();
            string strSqlPrincipal = QueryPrincipal(ficheiro);

            // Each placeholder is replaced once, with a clause when its filter is set and with
            // nothing otherwise, so no stray placeholder token reaches the server. The clause
            // reuses the placeholder name as its parameter name, which works because Replace does
            // not rescan the text it inserts.
            if (!string.IsNullOrWhiteSpace(teNome))
            {
                strWhere += " WHERE byNumero<200 AND UPPER(tbOperadores.teNome) Like '%'+UPPER(@teNome)+'%'";
                strSqlPrincipal = strSqlPrincipal.Replace("@teNome", strWhere);
                lstParametrosClause.Add(new ParametrosSql("@teNome", teNome));
            }
            else
            {
                strSqlPrincipal = strSqlPrincipal.Replace("@teNome", "");
            }

            if (byNumero > 0)
            {
                // strWhere is overwritten rather than appended; later it only decides between
                // WHERE and AND. WHERE therefore lands in the first filled placeholder in this
                // processing order, so the template must place @teNome, @byNumero and @byCodigo in
                // that order.
                strWhere = (strWhere == "" ? " WHERE" : " AND") + " byNumero = @byNumero";
                strSqlPrincipal = strSqlPrincipal.Replace("@byNumero", strWhere);
                lstParametrosClause.Add(new ParametrosSql("@byNumero", byNumero));
            }
            else
            {
                strSqlPrincipal = strSqlPrincipal.Replace("@byNumero", "");
            }

            if (byCodigo > 0)
            {
                // Example: with teNome empty, byNumero 0 and byCodigo 7, @byCodigo becomes " WHERE
                // byNumero<200 AND byCodigo = @byCodigo".
                strWhere = (strWhere == "" ? " WHERE" : " AND") + " byNumero<200 AND byCodigo = @byCodigo";
                strSqlPrincipal = strSqlPrincipal.Replace("@byCodigo", strWhere);
                lstParametrosClause.Add(new ParametrosSql("@byCodigo", byCodigo));
            }
            else
            {
                strSqlPrincipal = strSqlPrincipal.Replace("@byCodigo", "");
            }

            // Appended after the template text, so the filter placeholders must sit at the end of
            // the template.
            strSqlPrincipal += " ORDER BY tbOperadores.teNome ";

            // Every row of the first result table becomes a model; when no row matches, the result
            // is an empty list.
            registos = coneccao.GetRegistos(strSqlPrincipal, lstParametrosClause)
                .Tables[0].AsEnumerable().Select(tabela => new tbOperadores_Model(tabela)).ToList();

            return registos;
        }

        public bool ValidaSenhaOperador(int byNumero = 0, string password = "", string ficheiro = "")
        {
            string strWhere = "";

            List<ParametrosSql> lstParametrosClause = new List<ParametrosSql>();
            string strSqlPrincipal = QueryPrincipal(ficheiro);
            strSqlPrincipal = strSqlPrincipal.Replace("@teNome", string.Empty);
            strSqlPrincipal = strSqlPrincipal.Replace("@byCodigo", string.Empty);

            strWhere += "   WHERE byNumero= @byNumero";
            strSqlPrincipal = strSqlPrincipal.Replace("@byNumero", strWhere);
            lstParametrosClause.Add(new ParametrosSql("@byNumero", byNumero));

            // Only the first row for the number is checked; when there is no row the method
            // returns false.
            var registo = coneccao.GetRegistos(strSqlPrincipal, lstParametrosClause)
                .Tables[0].AsEnumerable().Select(tabela => new tbOperadores_Model(tabela)).FirstOrDefault();

            string passwordEncriptada = GetEncriptaPasswordGestoc(password);

            // The check is an exact, case-sensitive match between the stored key and the encoded
            // password.
            if (registo != null && registo.teChave == $@"{passwordEncriptada}")
            {
                return true;
            }
            return false;
        }

        public tbOperadores_Model DevolveRegistoValidaLogin(string teNome = "", string password = "", string passwordAdmin = "", string ficheiro = "", bool validaPasswordAdmin = true, bool ignoraNome = false)
        {
            string strWhere = "";            

            List<ParametrosSql> lstParametrosClause = new List<ParametrosSql>();
            string strSqlPrincipal = QueryPrincipal(ficheiro);
            // With ignoraNome the name placeholder is blanked and every row the template returns
            // is loaded. With a blank name and no ignoraNome, nothing is queried.
            if (!string.IsNullOrWhiteSpace(teNome) | ignoraNome)
            {
                if (ignoraNome)
                {
                    strSqlPrincipal = strSqlPrincipal.Replace("@teNome", string.Empty);
                }
                else
                {
                    strWhere += "   WHERE UPPER(tbOperadores.teNome)= UPPER(@teNome)";
                    strSqlPrincipal = strSqlPrincipal.Replace("@teNome", strWhere);
                }
                strSqlPrincipal = strSqlPrincipal.Replace("@byCodigo", string.Empty);
                strSqlPrincipal = strSqlPrincipal.Replace("@byNumero", string.Empty);

                lstParametrosClause.Add(new ParametrosSql("@teNome", teNome));

                var registos = coneccao.GetRegistos(strSqlPrincipal, lstParametrosClause)
                    .Tables[0].AsEnumerable().Select(tabela => new tbOperadores_Model(tabela)).ToList();

                string passwordEncriptada = GetEncriptaPasswordGestoc(password);

                // A login succeeds only when exactly one loaded row has the encoded key. Two rows
                // with the same key fall through to the next branches.
                if (registos.Count(x => x.teChave == $@"{passwordEncriptada}") == 1)
                {
                    return registos.Single(x => x.teChave == $@"{passwordEncriptada}");
                }
                else if (validaPasswordAdmin && !string.IsNullOrEmpty(passwordAdmin) && password == passwordAdmin && ignoraNome == false) //se o utilizador for de faturação utiliza a password global
                {
                    // Reached when a name was given and the typed password equals passwordAdmin.
                    // The first row for that name is returned without checking its key, or an
                    // empty model when the name matched nothing.
                    return registos.FirstOrDefault() ?? new tbOperadores_Model();
                }
                else
                {
                    // Failure is signalled by a default-constructed model rather than null, so
                    // callers must inspect its fields.
                    return new tbOperadores_Model();
                }
            }
            return new tbOperadores_Model();

                
        }

        /// <summary>
        /// Encripta a password segundo a função do sistema de Gestão
        /// </summary>
        /// <returns>string encriptada</returns>
        public string GetEncriptaPasswordGestoc(string password)
        {
            // Encodes each byte by inverting all eight bits, then turns the bytes back into a
            // string with the same encoding. Example: 'A' is 0x41, "01000001", which flips to
            // "10111110", that is 0xBE.
            List<byte> listagembytesPassword = new List<byte>();
            try
            {
                byte[] theAsciiBytes = Encoding.Default.GetBytes(password);
                // The arrays hold 30 bytes. A longer password makes the first loop throw, the
                // empty catch swallows it, and the byte list stays empty, so an empty string is
                // returned.
                string[] binaryStringChars = new string[30];
                string[] flippedBinaryStringChars = new string[30];
                string strFlipBySrcBin = string.Empty;
                for (int i = 0; i < theAsciiBytes.Length; i++)
                {
                    binaryStringChars[i] = Convert.ToString(theAsciiBytes[i], 2).PadLeft(8, '0');
                }
                password = "";
                for (Int32 i = 0; i < binaryStringChars.Length; i++)
                {
                    strFlipBySrcBin = "";
                    // The first null slot marks the end of the password's bytes.
                    if (binaryStringChars[i] == null) break;
                    for (Int32 j = 0; j < binaryStringChars[i].Length; j++)
                    {
                        strFlipBySrcBin += binaryStringChars[i].Substring(j, 1) == "0" ? "1" : "0"; ;
                    }
                    flippedBinaryStringChars[i] = strFlipBySrcBin;
                    password += strFlipBySrcBin;
                }
                listagembytesPassword = new List<byte>();
                for (Int32 i = 0; i < flippedBinaryStringChars.Length; i++)
                {
                    if (flippedBinaryStringChars[i] == null) break;
                    listagembytesPassword.Add(Convert.ToByte(flippedBinaryStringChars[i], 2));
                }
            }
            catch (Exception)
            {
            }
            return Encoding.Default.GetString(listagembytesPassword.ToArray());
        }

        public DadosEmailOperadorModel DevolveDadosEmailOperador(int byNumero)
        {
            // ISNULL gives each column an empty or zero default, so the model does not receive
            // DBNull. An unknown number makes the method return null.
            string strSqlPrincipal = @"SELECT 
                    ISNULL(teMail,'') teMail, 
                    ISNULL(teMail_Nome,'') teMail_Nome, 
                    ISNULL(teMail_SMTP,'') teMail_SMTP, 
                    ISNULL(teMail_Chave,'') teMail_Chave, 
                    ISNULL(loMail_Protocolo_SSL,0) loMail_Protocolo_SSL, 
                    ISNULL(inMail_Porta,0) inMail_Porta,
                    ISNULL(teMail_Assinatura,'') teMail_Assinatura
                    FROM tbOperadores " +
                    "WHERE byNumero=@byNumero";

            List<ParametrosSql> lstParametrosClause = new List<ParametrosSql>();
            lstParametrosClause.Add(new ParametrosSql("@byNumero", byNumero));

            return coneccao.GetRegistos(strSqlPrincipal, lstParametrosClause).Tables[0].AsEnumerable()
                .Select(tabela => new DadosEmailOperadorModel(tabela)).FirstOrDefault();
        }

        public List<string> DevolveNomeOperador(List<int> numerosOperadores)
        {
            // An empty list returns at once, because "IN ()" would not be valid SQL.
            if (numerosOperadores.Any())
            {
                List<ParametrosSql> lstParametrosClause = new List<ParametrosSql>();
                List<string> nomesParametros = new List<string>();
                for (int i = 0; i < numerosOperadores.Count; i++)
                {
                    // One parameter per number keeps the values out of the SQL text. For example,
                    // [3, 7] gives "IN (@byNumero0,@byNumero1)" with the values 3 and 7.
                    nomesParametros.Add("@byNumero" + i);
                    lstParametrosClause.Add(new ParametrosSql("@byNumero" + i, numerosOperadores[i]));
                }
                string numeros = string.Join(",", nomesParametros);
                string strSqlPrincipal = @"SELECT 
                    teNome FROM tbOperadores WHERE byNumero IN (" + numeros + ")";

                // The server returns one name per matching row, in its own order, not aligned with
                // the input list. A number with no operator yields no entry.
                return coneccao.GetRegistos(strSqlPrincipal, lstParametrosClause).Tables[0].AsEnumerable()
                    .Select(tabela => tabela.ItemArray[0].ToString()).ToList();
            }
            return new List<string>();
        }
        #endregion
    }
}
