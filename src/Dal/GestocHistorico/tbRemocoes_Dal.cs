/*
 * Writes one row into tbRemocoes from a tbRemocoes_Model, through a Connection opened on the
 * database name given to the constructor. AdicionaRegisto builds a fixed INSERT with eight named
 * placeholders and fills them from the model. It runs the statement with SetExecuta and reports
 * the outcome as a bool plus a text message. QueryPrincipal only returns the text of a file.
 */
using Model.GestocHistorico;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;


namespace Dal.GestocHistorico
{

    public class tbRemocoes_Dal
    {
        /// <summary>
        /// Made once in the constructor and reused by every call on this instance.
        /// </summary>
        private Connection coneccao;
        public tbRemocoes_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the file's whole text unchanged. StreamReader reads UTF-8 unless a byte-order
        /// mark says otherwise, and a path that cannot be opened throws from its constructor.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sqlQuery = new StringBuilder();
            StreamReader sql = new StreamReader(ficheiro);
            sqlQuery.Append(sql.ReadToEnd());
            sql.Close();
            return sqlQuery.ToString();
        }

        /// <summary>
        /// On success saiMensagem is "OK" and the result is true. If SetExecuta throws, the result
        /// is false and the message is "Erro - " plus the exception text. A null modelo throws
        /// while the parameters are built, outside the try, so that exception reaches the caller.
        /// </summary>
        public bool AdicionaRegisto(tbRemocoes_Model modelo, out string saiMensagem)
        {
            StringBuilder sqlQuery = new StringBuilder();

            // Columns and VALUES placeholders pair by position, so both lists must keep the same
            // order. The padding spaces keep the fragments apart once they are joined.
            sqlQuery.Append("INSERT INTO tbRemocoes                      ");
            sqlQuery.Append("(                                           ");
            sqlQuery.Append("   dhData                                   ");
            sqlQuery.Append("   ,teDocumento_tipo                        ");
            sqlQuery.Append("   ,inDocumento_Numero                      ");
            sqlQuery.Append("   ,byOperador                              ");
            sqlQuery.Append("   ,dhData_Documento                        ");
            sqlQuery.Append("   ,inEntidade                              ");
            sqlQuery.Append("   ,moTotal                                 ");
            sqlQuery.Append("   ,loLiquidado                             ");
            sqlQuery.Append(")                                           ");
            sqlQuery.Append("VALUES                                      ");
            sqlQuery.Append("(                                           ");
            sqlQuery.Append("	@dhData                                  ");
            sqlQuery.Append("   ,@teDocumento_tipo                       ");
            sqlQuery.Append("   ,@inDocumento_Numero                     ");
            sqlQuery.Append("   ,@byOperador                             ");
            sqlQuery.Append("   ,@dhData_Documento                       ");
            sqlQuery.Append("   ,@inEntidade                             ");
            sqlQuery.Append("   ,@moTotal                                ");
            sqlQuery.Append("   ,@loLiquidado                            ");
            sqlQuery.Append(")                                           ");


            var parms = new List<Connection.ParametrosSql>();
            // Dates go in as strings in the pattern yyyy-MM-dd HH:mm:ss, which drops fractions of
            // a second. The other values keep the model's own types.
            parms.Add(new Connection.ParametrosSql("@dhData", modelo.dhData.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@teDocumento_tipo", modelo.teDocumento_tipo));
            parms.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero));
            parms.Add(new Connection.ParametrosSql("@byOperador", modelo.byOperador));
            parms.Add(new Connection.ParametrosSql("@dhData_Documento", modelo.dhData_Documento.ToString("yyyy-MM-dd HH:mm:ss")));
            parms.Add(new Connection.ParametrosSql("@inEntidade", modelo.inEntidade));
            parms.Add(new Connection.ParametrosSql("@moTotal", modelo.moTotal));
            parms.Add(new Connection.ParametrosSql("@loLiquidado", modelo.loLiquidado));


            try
            {
                coneccao.SetExecuta(sqlQuery.ToString(), parms);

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
