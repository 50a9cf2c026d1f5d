/*
 * Finds equivalent articles for a batch of reference and brand pairs, plus the web equivalent of
 * one internal reference. DevolveEquivalencias reads a base SQL query from a file and optionally
 * adds a loWeb filter. It then adds one OR-joined condition per request item and a fixed GROUP BY.
 * The appended text closes a subquery aliased Equivalentes and joins it to tbartigos, so the
 * file's SQL must stop inside that subquery's open WHERE clause. Both query methods run through
 * the one Connection built in the constructor.
 */
using Model.Tecdoc;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Tecdoc
{
    public class EquivalenciasArtigosDal
    {
        private Connection coneccao;

        public EquivalenciasArtigosDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder query = new StringBuilder();
            using (StreamReader sr = new StreamReader(ficheiro))
            {
                query.Append(sr.ReadToEnd());
                sr.Close();
                return query.ToString();
            };
        }
        public List<EquivalenciasArtigosResponse> DevolveEquivalencias(List<EquivalenciasArtigosRequest> request, int idArmazem, bool todasEquivalencias, string ficheiro)
        {
            string whereDevelopment = " AND (";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // The file is read before the empty check, so an unreadable file throws even for an
            // empty request.
            string query = QueryPrincipal(ficheiro);

            if (!request.Any()) return new List<EquivalenciasArtigosResponse>();
            if(!todasEquivalencias)
            {
                // When not every equivalence is wanted, only rows whose equivalent brand has
                // loWeb=0 are kept.
                query += "AND (MarcasEquivalentes.loWeb=0) ";
            }
            int indice = 0;
            foreach (var item in request)
            {
                string nomeParametro = "@referencia" + indice++;
                // References are bound as numbered parameters, while the integer brand ids are
                // written straight into the text. Two items give " AND (
                // (tbArtigos.teReferencia_Terceira=@referencia0 AND MarcaArtigoTecdoc.inTecDoc=12
                // ) OR ( ... =@referencia1 AND ... =7 ) OR".
                whereDevelopment += string.Format(" (tbArtigos.teReferencia_Terceira={0} AND MarcaArtigoTecdoc.inTecDoc={1} ) OR", nomeParametro, item.IdMarca);
                parametros.Add(new Connection.ParametrosSql(nomeParametro, item.Referencia ?? string.Empty));
            }

            // This drops the trailing "OR". The non-empty check above guarantees at least one
            // clause ends with it.
            whereDevelopment = whereDevelopment.Substring(0, whereDevelopment.Length - 2);
            whereDevelopment += ")";
            query += whereDevelopment;
            query += "GROUP BY  ";
            query += " ArtigosEquivalentes.teReferencia_Terceira,  ";
            query += " ArtigosEquivalentes.inNumero,  ";
            query += " ArtigosEquivalentes.teDesignacao,  ";
            query += " MarcasEquivalentes.inTecDoc,  ";
            query += " ArtigosEquivalentes.teMarca_Descricao,  ";
            query += " ArtigosEquivalentes.moPreco_Venda,  ";
            query += " StockTotal.Stock,  ";
            query += " tbStocks.nuStock ";
            query += "             ) Equivalentes ";
            query += " ON tbartigos.inNumero = Equivalentes.Artigo ";
            // Every @byArmazem in the file text becomes the literal warehouse number rather than a
            // bound parameter.
            query = query.Replace("@byArmazem",idArmazem.ToString());
            var tabelaReturn = this.coneccao.GetRegistos(query.ToString(), parametros);
            return tabelaReturn.Tables[0]
                .AsEnumerable()
                .Select(tabela => new EquivalenciasArtigosResponse(tabela)).ToList();
        }

        /// <summary>
        /// Irá verificar se essa referência na tabela de artigos, encontra alguma equivalencia nas regras.
        /// Se estivar nas regras de equivalecias interna irá retornar a referencia equivalente tecdoc
        /// Se não estiver irá retornar ''
        /// </summary>
        public string DevolveReferenciaTecdoc(string referenciaZensazo)
        {
            // TOP 1 has no ORDER BY, so when several internal equivalences match, which reference
            // comes back is not fixed. ISNULL turns a null reference into an empty string.
            string query = "SELECT ";
            query += "	TOP 1 ISNULL(ArtigoTecdoc.teReferencia_Terceira,'')";
            query += " FROM tbArtigos ";
            query += " 	INNER JOIN tbEquivalencias_Internas on tbArtigos.inNumero=tbEquivalencias_Internas.inComponente ";
            query += " 	INNER JOIN tbArtigos ArtigoTecdoc on tbEquivalencias_Internas.inArtigo=ArtigoTecdoc.inNumero ";
            query += " 	INNER JOIN tbMarcas on ArtigoTecdoc.inMarca=tbMarcas.inCodigo ";
            query += " WHERE tbArtigos.teReferencia_Terceira=@referencia AND tbMarcas.loWeb=1";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            parametros.Add(new Connection.ParametrosSql("@referencia", referenciaZensazo ?? string.Empty));

            var tabelaReturn = this.coneccao.GetRegistos(query.ToString(), parametros);

            // No matching row also yields an empty string, the same as a matched row with a null
            // reference.
            if (tabelaReturn.Tables[0].Rows.Count > 0)
                return tabelaReturn.Tables[0].Rows[0].ItemArray[0].ToString();

            return string.Empty;
        }
    }
}
