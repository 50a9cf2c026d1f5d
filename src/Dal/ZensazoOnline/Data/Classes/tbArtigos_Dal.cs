/*
 * Runs article SQL read from template files through Connection and maps each row to a model.
 * Accumulated rows for one article are filtered by a bound @idArtigo, stock totals come back as
 * one model, and stock detail is paged by adding OFFSET/FETCH to the template.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Dal.ZensazoOnline.Data;
using Dal.GestocOnline.Data.Artigos.Interfaces;
using Dal.GestocOnline.Model.Artigos;

namespace Dal.ZensazoOnline.Data.Classes
{
    public class tbArtigos_Dal : ItbArtigos_Dal
    {
        private Connection coneccao;

        public tbArtigos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);

            texto.Append(reader.ReadToEnd());
            reader.Close();
            return texto.ToString();
        }

        public List<ArtigosAcumulados_Model> DevolveRegistos(int idArtigo, string ficheiro)
        {
            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();
            string query = QueryPrincipal(ficheiro);

            // idArtigo 0 returns an empty list without querying. The template is read first, so a
            // missing file throws even then.
            if (idArtigo == 0)
                return new List<ArtigosAcumulados_Model>();

            parametrosSqls.Add(new Connection.ParametrosSql("@idArtigo", idArtigo));

            DataTable dt = coneccao.GetRegistos(query, parametrosSqls).Tables[0];
            return dt.AsEnumerable().Select(tabela => new ArtigosAcumulados_Model(tabela)).ToList();
        }

        public ArtigosExistencias_Model DevoExistencias(string ficheiro)
        {
            var query = QueryPrincipal(ficheiro);
            DataTable dt = coneccao.GetRegistos(query).Tables[0];
            // Single throws unless the query yields exactly one row, so the template has to return
            // one summary row.
            return dt.AsEnumerable().Select(tabela => new ArtigosExistencias_Model(tabela)).Single();
        }

        public List<ArtigosExistenciasDetalhe_Model> DevolveExistenciasDetalhe(int pagina, int numeroRegistos, string ficheiro)
        {
            List<Connection.ParametrosSql> parametrosSqls = new List<Connection.ParametrosSql>();
            var query = QueryPrincipal(ficheiro);

            // Paging starts at page 1; page 2 of 50 skips 50 rows. The parameter list stays empty,
            // so the template must use no parameters.
            pagina--;
            var saltarRegistos = pagina * numeroRegistos;

            query += $" OFFSET {saltarRegistos} ROWS FETCH NEXT {numeroRegistos} ROWS ONLY ";

            DataTable dt = coneccao.GetRegistos(query, parametrosSqls).Tables[0];
            return dt.AsEnumerable().Select(tabela => new ArtigosExistenciasDetalhe_Model(tabela)).ToList();
        }
    }
}
