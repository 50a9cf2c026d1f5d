/*
 * Runs a per-client sales analysis: it loads SQL text from a file, fills its placeholders and maps
 * the first result table into ClientesQuantitativaQualitativa_Model rows. Both public methods pick
 * the measured column from the quantitativa flag and narrow the query to one client, bound as a
 * parameter, or to a list of clients, written into the text as numbers. Ordering text is spliced
 * in only after the two validators accept it.
 */
using static Dal.Connection;
using Model.AnaliseGrafica;
using Model.GestocSistema;
using Model.Vendas;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Dal.AnaliseGrafica
{
    public class ClientesQuantitativaQualitativa_Dal
    {
        private Connection coneccao;

        public ClientesQuantitativaQualitativa_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Accepts null, empty, or text made only of word characters, dots, square brackets,
        /// whitespace and commas, so "tbVendas.nuQuantidade, [Nome]" passes while "a;b" throws
        /// ArgumentException.
        /// </summary>
        private static string CampoOrdenacaoValido(string campoOrdenacao)
        {
            if (campoOrdenacao != null && !Regex.IsMatch(campoOrdenacao, @"^[\w\.\[\]\s,]*$"))
                throw new ArgumentException("Campo de ordenação inválido.", nameof(campoOrdenacao));
            return campoOrdenacao;
        }

        /// <summary>
        /// Null or blank passes; otherwise the trimmed value must equal ASC or DESC ignoring case,
        /// so " desc " is accepted. The argument is returned as given, not the trimmed copy.
        /// </summary>
        private static string TipoOrdenacaoValido(string tipoOrdenacao)
        {
            string tipo = (tipoOrdenacao ?? "").Trim();
            if (tipo.Length > 0 && !tipo.Equals("ASC", StringComparison.OrdinalIgnoreCase) && !tipo.Equals("DESC", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Tipo de ordenação inválido.", nameof(tipoOrdenacao));
            return tipoOrdenacao;
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);

            query.Append(sr.ReadToEnd());
            sr.Close();

            return query.ToString();
        }

        public List<ClientesQuantitativaQualitativa_Model> DevolveAnaliseCliente(int idCliente, bool quantitativa, string campoOrdenacao, string tipoOrdenacao,string ficheiro)
        {
            string campo = "";
            List<ParametrosSql> listaParametros = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);
           

            // True measures quantities and false the discounted total price; the chosen column
            // name replaces @campo.
            if(quantitativa)
            {
                campo = "nuQuantidade";
            }
            else
            {
                campo = "moPreco_Total_Descontado";
            }

            // Zero or negative means no client filter, so the placeholder is removed. For a
            // positive id the inserted text keeps @idCliente as a real SQL parameter, bound by the
            // entry added next.
            if (idCliente > 0)
            {
                query = query.Replace("@filtroPeloCliente", "and tbVendas_Linhas.inEntidade = @idCliente");
                listaParametros.Add(new ParametrosSql("@idCliente",idCliente));
            }
            else
            {
                query = query.Replace("@filtroPeloCliente", "");
            }

            query = query.Replace("@campo", campo);
            // String.Replace with a null replacement removes the placeholder, so a null order type
            // or field leaves nothing in its place.
            query = query.Replace("@tipoOrdenacao", TipoOrdenacaoValido(tipoOrdenacao));
            query = query.Replace("@ordenacao", CampoOrdenacaoValido(campoOrdenacao));

            return coneccao.GetRegistos(query, listaParametros).Tables[0].AsEnumerable().Select(tabela => new ClientesQuantitativaQualitativa_Model(tabela)).ToList();
        }

        public List<ClientesQuantitativaQualitativa_Model> DevolveAnaliseGruposCliente(List<int> listaClientes, bool quantitativa, string campoOrdenacao, string tipoOrdenacao, string ficheiro)
        {
            string campo = "";
            List<ParametrosSql> listaParametros = new List<ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            // Ids are joined into the text, so [3, 7] gives " (3,7)". A null or empty list gives "
            // ()", which is never used because the filter is dropped below.
            string filtroClientes = " ("  + string.Join(",", listaClientes ?? new List<int>()) + ")";
            


            if (quantitativa)
            {
                campo = "nuQuantidade";
            }
            else
            {
                campo = "moPreco_Total_Descontado";
            }

            if (listaClientes != null && listaClientes.Count > 0)
            {
                query = query.Replace("@filtroPeloCliente", "and tbVendas_Linhas.inEntidade IN " +filtroClientes);
               
            }
            else
            {
                query = query.Replace("@filtroPeloCliente", "");
            }

            query = query.Replace("@campo", campo);
            query = query.Replace("@tipoOrdenacao", TipoOrdenacaoValido(tipoOrdenacao));
            query = query.Replace("@ordenacao", CampoOrdenacaoValido(campoOrdenacao));

            // listaParametros stays empty here, since the ids are already inside the SQL text;
            // only the first returned table is mapped.
            return coneccao.GetRegistos(query, listaParametros).Tables[0].AsEnumerable().Select(tabela => new ClientesQuantitativaQualitativa_Model(tabela)).ToList();
        }
    }
}
