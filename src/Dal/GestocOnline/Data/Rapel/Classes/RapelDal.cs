/*
 * Reads a rapel SQL template from a file, fills its placeholders and runs it to get either one
 * page of detail rows or a single accumulated row. Both public methods share the same filter
 * steps. @entidade, @datas, @inArtigoGrupo, @inFamilia, @inSubFamilia, @inMarca and @excecao are
 * each replaced by an AND clause or by an empty string. A placeholder absent from the file is left
 * alone, because Replace then does nothing. The finished text goes through the Connection created
 * in the constructor, and each result row becomes a model object.
 */
using Dal.GestocOnline.Model.Rapel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.GestocOnline.Data.Rapel.Classes {
    /// <summary>
    /// Classe para executar acções relacionadas com o recurso à BD.
    /// </summary>
    public class RapelDal {

        /// <summary>
        /// Created once per instance from the database name and shared by both query methods.
        /// </summary>
        private Connection coneccao;
        /// <summary>
        /// Ligação à base de dados.
        /// </summary>
        /// <param name="bd">string Nome da base de dados</param>
        public RapelDal(string bd) {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Leitura da query a partir de um ficheiro.
        /// </summary>
        /// <param name="ficheiro">string Caminho do ficheiro com a query</param>
        /// <returns>string Query</returns>
        internal string QueryPrincipal(string ficheiro) {
            // Returns the file text as it is; the placeholders in it are filled in afterwards by
            // the callers.
            StringBuilder mySql = new StringBuilder();
            var fs = new System.IO.StreamReader(ficheiro);
            mySql.Append(fs.ReadToEnd());
            fs.Close();
            return mySql.ToString();
        }

        /// <summary>
        /// Every filter argument that is zero, or a date equal to DateTime.MinValue, drops its
        /// clause. Paging treats pagina as 1-based.
        /// </summary>
        public List<RapelDetaheModel> DevolveDetalhesRapel(DateTime dataInicio, DateTime dataFim, int inArtigoGrupo, int inFamilia, int inSubFamilia, int inMarca, int inEntidade, int pagina, int nRegistos, List<global::Model.Gestoc.tbRapel_Excecao_Model> listaExcecoes, string ficheiro) {

            string aux = "";
            string mySql = QueryPrincipal(ficheiro);

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            // The placeholder becomes a clause that still contains @entidade, now as a real SQL
            // parameter, so the value is added to parametros.
            if (inEntidade > 0) {
                aux = @"    AND  tbVendas_Cabecalhos.inEntidade=@entidade  ";
                mySql = mySql.Replace("@entidade", aux);
                parametros.Add(new Connection.ParametrosSql("@entidade", inEntidade));
            }
            else {
                mySql = mySql.Replace("@entidade", "");
            }

            // Both dates must be set or no date filter is applied at all. The window runs from
            // midnight of the start day to 23:59:59 of the end day, so the whole end day is
            // included.
            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue) {
                aux = @"    AND  dhData_Emissao>='" + dataInicio.ToString("yyyy-MM-dd") + " 00:00:00' AND dhData_Emissao<='" + dataFim.ToString("yyyy-MM-dd") + " 23:59:59' ";
                mySql = mySql.Replace("@datas", aux);
            }
            else {
                mySql = mySql.Replace("@datas", "");
            }

            // The same rule holds for group, family, subfamily and brand: a value above zero adds
            // an equality clause on tbArtigos, otherwise the placeholder is emptied.
            if (inArtigoGrupo > 0) {
                aux = @"    AND  tbArtigos.inArtigo_Grupo = " + inArtigoGrupo;
                mySql = mySql.Replace("@inArtigoGrupo", aux);
            }
            else {
                mySql = mySql.Replace("@inArtigoGrupo", "");
            }

            if (inFamilia > 0) {
                aux = @"    AND  tbArtigos.inFamilia = " + inFamilia;
                mySql = mySql.Replace("@inFamilia", aux);
            }
            else {
                mySql = mySql.Replace("@inFamilia", "");
            }

            if (inSubFamilia > 0) {
                aux = @"    AND  tbArtigos.inSubFamilia = " + inSubFamilia;
                mySql = mySql.Replace("@inSubFamilia", aux);
            }
            else {
                mySql = mySql.Replace("@inSubFamilia", "");
            }

            if (inMarca > 0) {
                aux = @"    AND  tbArtigos.inMarca = " + inMarca;
                mySql = mySql.Replace("@inMarca", aux);
            }
            else {
                mySql = mySql.Replace("@inMarca", "");
            }

            var exc = "";
            // Each exclusion adds a != clause for every positive field it carries, and the clauses
            // are joined with AND. An article is therefore dropped if it matches any listed value.
            // An exclusion with family 5 and brand 7 yields " AND tbArtigos.inFamilia != 5 AND
            // tbArtigos.inMarca != 7". An empty list leaves @excecao empty, and a null list throws
            // in the foreach.
            foreach (global::Model.Gestoc.tbRapel_Excecao_Model excecao in listaExcecoes) {
                if (excecao.inArtigo_Grupo > 0) {
                    exc += " AND tbArtigos.inArtigo_Grupo != " + excecao.inArtigo_Grupo;
                }
                if (excecao.inFamilia > 0) {
                    exc += " AND tbArtigos.inFamilia != " + excecao.inFamilia;
                }
                if (excecao.inSubFamilia > 0) {
                    exc += " AND tbArtigos.inSubFamilia != " + excecao.inSubFamilia;
                }
                if (excecao.inMarca > 0) {
                    exc += " AND tbArtigos.inMarca != " + excecao.inMarca;
                }
            }
            mySql = mySql.Replace("@excecao", exc);

            //paginação
            pagina--;
            // After the decrement, page 3 with 20 rows per page gives offset 2 * 20 = 40, so rows
            // 41 to 60 are fetched.
            var offSet = pagina * nRegistos;
            // The text is appended to the end of the query, so the template must end in an ORDER
            // BY clause, because SQL Server accepts OFFSET/FETCH only after one.
            mySql += string.Format(@" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offSet, nRegistos);

            var regUtilizador = coneccao.GetRegistos(mySql, parametros);
            return regUtilizador.Tables[0].AsEnumerable().Select(tabela => {
                return new RapelDetaheModel(tabela);
            }).ToList();
        }

        /// <summary>
        /// Same filters as the detail query but without paging. The result is the first row of the
        /// first table.
        /// </summary>
        public RapelModel DevolveAcumuladoRapel(DateTime dataInicio, DateTime dataFim, int inArtigoGrupo, int inFamilia, int inSubFamilia, int inMarca, int inEntidade, List<global::Model.Gestoc.tbRapel_Excecao_Model> listaExcecoes, string ficheiro) {

            string aux = "";
            string mySql = QueryPrincipal(ficheiro);

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

            if (inEntidade > 0) {
                // Here the placeholder receives the bare number instead of a clause, so this
                // template must place @entidade where a literal value fits. With an entity of 0 it
                // becomes empty.
                mySql = mySql.Replace("@entidade", inEntidade + "");
            }
            else {
                mySql = mySql.Replace("@entidade", "");
            }

            if (dataInicio != DateTime.MinValue && dataFim != DateTime.MinValue) {
                aux = @"    AND  dhData_Emissao>='" + dataInicio.ToString("yyyy-MM-dd") + " 00:00:00' AND dhData_Emissao<='" + dataFim.ToString("yyyy-MM-dd") + " 23:59:59' ";
                mySql = mySql.Replace("@datas", aux);
            }
            else {
                mySql = mySql.Replace("@datas", "");
            }

            if (inArtigoGrupo > 0) {
                aux = @"    AND  tbArtigos.inArtigo_Grupo = " + inArtigoGrupo;
                mySql = mySql.Replace("@inArtigoGrupo", aux);
            }
            else {
                mySql = mySql.Replace("@inArtigoGrupo", "");
            }

            if (inFamilia > 0) {
                aux = @"    AND  tbArtigos.inFamilia = " + inFamilia;
                mySql = mySql.Replace("@inFamilia", aux);
            }
            else {
                mySql = mySql.Replace("@inFamilia", "");
            }

            if (inSubFamilia > 0) {
                aux = @"    AND  tbArtigos.inSubFamilia = " + inSubFamilia;
                mySql = mySql.Replace("@inSubFamilia", aux);
            }
            else {
                mySql = mySql.Replace("@inSubFamilia", "");
            }

            if (inMarca > 0) {
                aux = @"    AND  tbArtigos.inMarca = " + inMarca;
                mySql = mySql.Replace("@inMarca", aux);
            }
            else {
                mySql = mySql.Replace("@inMarca", "");
            }

            var exc = "";
            foreach (global::Model.Gestoc.tbRapel_Excecao_Model excecao in listaExcecoes) {
                if (excecao.inArtigo_Grupo > 0) {
                    exc += " AND tbArtigos.inArtigo_Grupo != " + excecao.inArtigo_Grupo;
                }
                if (excecao.inFamilia > 0) {
                    exc += " AND tbArtigos.inFamilia != " + excecao.inFamilia;
                }
                if (excecao.inSubFamilia > 0) {
                    exc += " AND tbArtigos.inSubFamilia != " + excecao.inSubFamilia;
                }
                if (excecao.inMarca > 0) {
                    exc += " AND tbArtigos.inMarca != " + excecao.inMarca;
                }
            }
            mySql = mySql.Replace("@excecao", exc);

            var regUtilizador = coneccao.GetRegistos(mySql, parametros);
            // First throws InvalidOperationException when the query returns no rows.
            return regUtilizador.Tables[0].AsEnumerable().Select(tabela => {
                return new RapelModel(tabela);
            }).ToList().First();
        }
    }
}
