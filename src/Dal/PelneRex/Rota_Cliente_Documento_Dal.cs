/*
 * Builds a query from a SQL template file by replacing filter tokens, runs it, and maps each row
 * to Rota_Cliente_Documentos_Model; it can also set inEstado on one tbVendas_Cabecalhos document.
 * DevolveRegistos reads the template through QueryPrincipal on every call. Then, for each of
 * @numeroDocumento, @teDocumentoTipo, @byFilial, @inRota, @inEstado and @inCliente, it either puts
 * an AND clause in place of the token and adds its parameter, or removes the token. A zero or
 * negative number, or an empty type list, turns that filter off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Dal.PelneRex;
using Model.RotaMais;

namespace Dal.PelneRex
{
    public class Rota_Cliente_Documento_Dal
    {
        private Connection coneccao;

        public Rota_Cliente_Documento_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Reads the whole file on each call; a relative path is resolved against the process's
        /// current directory, and a missing file throws before any query runs.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var sb = new StringBuilder();
            using (var reader = new System.IO.StreamReader(ficheiro))
            {
                sb.Append(reader.ReadToEnd());
                reader.Close();
            }

            return sb.ToString();
        }

        /// <summary>
        /// string.Replace is ordinal and replaces every occurrence, so each token must sit in the
        /// template where its clause belongs, and a token name that also appears inside other
        /// template text would be replaced there as well.
        /// </summary>
        public List<Rota_Cliente_Documentos_Model> DevolveRegistos(int numeroDocumento, List<string> tipoDocumentos, int byFilial, int inRota, int inEstado, int inCliente, string ficheiro)
        {
            var restricoes = "";
            var parametros = new List<Connection.ParametrosSql>();
            var query = QueryPrincipal(ficheiro);
            
            //Numero de documento
            if (numeroDocumento > 0)
            {
                restricoes += " AND tbVendas_Cabecalhos.inDocumento_Numero = @numeroDocumento ";
                query = query.Replace("@numeroDocumento", restricoes);
                parametros.Add(new Connection.ParametrosSql("@numeroDocumento", numeroDocumento));
            }
            else
            {
                query = query.Replace("@numeroDocumento", "");
            }

            //Tipo de documento
            if (tipoDocumentos.Any()) {
                restricoes = " AND teDocumento_Tipo IN (";
                var indice = 0;
                foreach(var doc in tipoDocumentos) {
                    restricoes += "@tipoDocumento" + indice + ",";
                    parametros.Add(new Connection.ParametrosSql("@tipoDocumento" + indice, doc ?? ""));
                    indice++;
                }
                restricoes = restricoes.Substring(0, restricoes.Length-1)+") ";
                query = query.Replace("@teDocumentoTipo", restricoes);
            }
            else
            {
                query = query.Replace("@teDocumentoTipo", "");
            }

            //byFilial
            if (byFilial > 0)
            {
                restricoes += " AND tbVendas_Cabecalhos.byFilial = @byFilial ";
                query = query.Replace("@byFilial", restricoes);
                parametros.Add(new Connection.ParametrosSql("@byFilial", byFilial));
            }
            else
            {
                query = query.Replace("@byFilial", "");
            }

            //Rota
            if (inRota > 0)
            {
                restricoes += " AND tbVendas_Cabecalhos.inRota = @inRota ";
                query = query.Replace("@inRota", restricoes);
                parametros.Add(new Connection.ParametrosSql("@inRota", inRota));
            }
            else
            {
                query = query.Replace("@inRota", "");
            }

            //inEstado
            if (inEstado > 0)
            {
                restricoes += " AND tbVendas_Cabecalhos.inEstado = @inEstado ";
                query = query.Replace("@inEstado", restricoes);
                parametros.Add(new Connection.ParametrosSql("@inEstado", inEstado));
            }
            else
            {
                query = query.Replace("@inEstado", "");
            }

            //Cliente
            if (inCliente > 0)
            {
                restricoes += " AND tbVendas_Cabecalhos.inCliente = @inCliente ";
                query = query.Replace("@inCliente", restricoes);
                parametros.Add(new Connection.ParametrosSql("@inCliente", inCliente));
            }
            else
            {
                query = query.Replace("@inCliente", "");
            }

            // Tables[0] is read without a check, so a result with no table throws; a table with no
            // rows gives an empty list.
            return coneccao.GetRegistos(query, parametros)
                .Tables[0].AsEnumerable()
                .Select(tabela => {
                    return new Rota_Cliente_Documentos_Model(tabela);
                }).ToList();
        }

        /// <summary>
        /// Sets inEstado on the tbVendas_Cabecalhos row matched by inDocumento_Numero and
        /// teDocumento_Tipo. An exception while running the command is caught: the method then
        /// returns false with the exception message in saiMensagem, and on success it returns true
        /// with saiMensagem set to OK.
        /// </summary>
        public bool AlteraRegisto(Rota_Cliente_Documentos_Model modelo, out string saiMensagem)
        {
            StringBuilder sqlCommand = new StringBuilder();
            var lstParametros = new List<Connection.ParametrosSql>();

            // The fragments are joined with no line breaks; their leading spaces and tabs are what
            // keep SET, WHERE and AND apart from the text before them.
            sqlCommand.Append("UPDATE [tbVendas_Cabecalhos]");
            sqlCommand.Append("      SET");
            sqlCommand.Append("\t\t    [inEstado] = @inEstado");
            sqlCommand.Append("\t\tWHERE inDocumento_Numero = @inDocumento_Numero");
            sqlCommand.Append("      AND teDocumento_Tipo = @teDocumento_Tipo");

            lstParametros.Add(new Connection.ParametrosSql("@inEstado", modelo.inEstado));
            lstParametros.Add(new Connection.ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
            lstParametros.Add(new Connection.ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));

            try
            {
                coneccao.SetExecuta(sqlCommand.ToString(), lstParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception exc)
            {
                saiMensagem = exc.Message;
                return false;
            }
        }
    }
}
