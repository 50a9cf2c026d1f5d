/*
 * Produces operator sales rankings and totals from SQL template files, filling placeholders by
 * text replacement before running them through the Connection built from the bd argument. The two
 * ranking methods set how many rows to return through @topOperadores. The totals method inserts an
 * operator id and a quoted list of document codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    public class Operadores_Dal
    {
        private Connection coneccao;

       public Operadores_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        public List<OperadoresTop10_Model> TopVendasAnoAtual(string ficheiro,int numeroRegistos)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            sr.Close();


            // A positive count replaces @topOperadores as text, e.g. 5 gives "5"; zero or negative
            // falls back to "10".
            if(numeroRegistos > 0)
            {
                query.Replace("@topOperadores", numeroRegistos.ToString());
            }
            else
            {
                query.Replace("@topOperadores", "10");
            }

            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new OperadoresTop10_Model(tabela)).ToList();
        }

        public List<OperadoresTop10_Model> TopVendasUltimos6Meses(string ficheiro, int numeroRegistos)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);

            query.Append(sr.ReadToEnd());

            // Same count rule as TopVendasAnoAtual: a value of 0 or below becomes 10.
            if (numeroRegistos > 0)
            {
                query.Replace("@topOperadores", numeroRegistos.ToString());
            }
            else
            {
                query.Replace("@topOperadores", "10");
            }

            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new OperadoresTop10_Model(tabela)).ToList();
        }

        public List<OperadoresTotais_Model> DevolveTotaisVendasbyOperador(int byOperador, List<string> documentos, string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);
            query.Append(sr.ReadToEnd());
            // The operator id goes into #OPERADOR# as plain number text, with no check, so 0 is
            // inserted as "0".
            query = query.Replace("#OPERADOR#", byOperador.ToString());

            // Each code has its single quotes doubled and is wrapped in quotes, e.g. ["FT","O'X"]
            // gives 'FT','O''X'; null codes become ''.
            string docs = "'" + String.Join("','", documentos.Select(d => (d ?? "").Replace("'", "''"))) + "'";

            // With an empty list docs would still be '' (one empty quoted code), so the
            // placeholder is removed instead.
            if (documentos.Any())
            {
                query = query.Replace("#DOCUMENTOS#", docs);
            }
            else
            {
                query = query.Replace("#DOCUMENTOS#", "");
            }

            sr.Close();

            return coneccao.GetRegistos(query.ToString()).Tables[0].AsEnumerable().Select(tabela => new OperadoresTotais_Model(tabela)).ToList();

        }

    }
}
