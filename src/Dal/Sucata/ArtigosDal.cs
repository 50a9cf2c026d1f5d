/*
 * Reads and updates article rows in tbArtigos through one Connection built from the database
 * string given to the constructor, which every method shares. Read methods build SQL text, run it
 * with GetRegistos or GetValor, and turn each DataRow into a model through that model's
 * constructor. Write methods run SetExecuta inside try/catch and report the outcome as a bool plus
 * a message, either "OK" or "Erro - " followed by the exception text. Text values joined into SQL
 * pass through EscapaSql first, while AtualizaRegisto sends its values as named parameters. The
 * listing search appends each filter to a row query and to a matching count query so both stay in
 * step.
 */
using Model.Sucata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Sucata
{
    /// <summary>
    /// Each instance holds its own Connection, so every query and update made through one instance
    /// goes to the same database.
    /// </summary>
    public class ArtigosDal
    {
        //chama a ligação à base de dados 
        Connection coneccao;
        //Nova ligação à Bd 
        public ArtigosDal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil, which the server reads back as O'Neil. A null input returns null, so
        /// later IsNullOrEmpty checks still treat it as absent.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        public ArtigosModel DevolveRegisto(int idArtigo)
        {
            // The left join keeps articles that have no matching VAT row; for those, nuTaxa comes
            // back null instead of the article being dropped.
            string sqlMovimentos = "select        teReferencia,       teReferencia_Segunda,      teDesignacao,        nuStock_Real,       moPreco_Venda,       inFamilia,       inSubFamilia,       tbIva.nuTaxa,       teDesignacao,       inNumero   from tbArtigos" +
                                    "	       left join tbIva on tbArtigos.byIva=tbIva.byCodigo " +
                                   string.Format("  Where inNumero={0}", idArtigo);
            // FirstOrDefault returns null when no article has that number, so callers must handle
            // a null model.
            return coneccao.GetRegistos(sqlMovimentos).Tables[0].AsEnumerable()
            .Select(tabela => new ArtigosModel(tabela)).FirstOrDefault();
        }


        public List<ArtigosListagemExcelModel> DevolveListagemArtigosExcel()
        {
            // The inner joins drop articles whose family or subfamily has no matching row. The
            // subfamily join matches on both family and code, because a subfamily code is only
            // meaningful within its family. The left join keeps articles without catalog data, and
            // ISNULL then turns their Campo columns into empty strings. Rows are ordered by family
            // code, then subfamily code.
            string sqlexcel = " select         inNumero 'Numero',        teReferencia 'Codigo',        teReferencia_Segunda 'Referencia',        teDesignacao 'Designacao',        tbFamilias.teDescricao 'Familia',        tbSubFamilias.teDescricao 'SubFamilia',        nuStock_Real 'Stock',        moPreco_Venda 'Preco',        ISNULL(teCampo1,'') 'Campo1',          ISNULL(teCampo2,'') 'Campo2',          ISNULL(teCampo3,'') 'Campo3',          ISNULL(teCampo4,'') 'Campo4',          ISNULL(teCampo5,'') 'Campo5',          ISNULL(teCampo6,'') 'Campo6',          ISNULL(teCampo7,'') 'Campo7',          ISNULL(teCampo8,'') 'Campo8',          ISNULL(teCampo9,'') 'Campo9',          ISNULL(teCampo10,'') 'Campo10',         ISNULL(teCampo11,'') 'Campo11',         ISNULL(teCampo12,'') 'Campo12',         ISNULL(teCampo13,'') 'Campo13',         ISNULL(teCampo14,'') 'Campo14',         ISNULL(teCampo15,'') 'Campo15',         ISNULL(teCampo16,'') 'Campo16',         ISNULL(teCampo17,'') 'Campo17',         ISNULL(teCampo18,'') 'Campo18',         ISNULL(teCampo19,'') 'Campo19',         ISNULL(teCampo20,'') 'Campo20',          teLocalizacao 'Localizacao'      from tbArtigos        inner join tbFamilias on tbArtigos.inFamilia=tbFamilias.inCodigo        inner join tbSubFamilias on tbArtigos.inFamilia=tbSubFamilias.inFamilia and tbArtigos.inSubFamilia=tbSubFamilias.inCodigo        left join tbWebS_CatalogosArtigos on tbArtigos.inNumero=tbWebS_CatalogosArtigos.inArtigo    order by tbFamilias.inCodigo,tbSubFamilias.inCodigo";

            return coneccao.GetRegistos(sqlexcel).Tables[0].AsEnumerable()
                .Select(tabela => new ArtigosListagemExcelModel(tabela)).ToList();
        }

        public List<ArtigosMilAnunciosModel> DevolveListagemArtigosMilAnuncios()
        {
            // Only active articles marked loMilAnuncios with stock above zero and price above zero
            // are returned. Designacao, Descricao and Peso come from the definition matched by
            // family and subfamily, not from the article. Articles whose family and subfamily pair
            // has no definition are left out.
            string sql = "  select " +
        "         tbArtigos.inNumero 'inNumero', " +
        "         tbArtigos.inFamilia 'inFamilia', " +
        "         tbArtigos.inSubFamilia 'inSubFamilia', " +
        "         teReferencia 'Referencia', " +
        "         teReferencia_Segunda 'ReferenciaSegunda', " +
        "         tbWebS_CatalogosDefinicoes.teDescricaoEspanhol 'Designacao', " +
        "         tbWebS_CatalogosDefinicoes.teDescricaoMilAnuncios 'Descricao', " +
        "         tbArtigos.moPreco_Venda 'Preco', " +
        "         tbArtigos.nuStock_Real 'Stock', " +
        "         tbWebS_CatalogosDefinicoes.inPeso 'Peso' " +
    " from tbArtigos " +
    "     inner join tbWebS_CatalogosDefinicoes on tbArtigos.inFamilia = tbWebS_CatalogosDefinicoes.inFamilia and tbArtigos.inSubFamilia = tbWebS_CatalogosDefinicoes.inSubFamilia " +
    " where loMilAnuncios = 1 and loInactivo=0 and nuStock_Real>0 AND moPreco_Venda>0 ";

            return coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
            .Select(tabela => new ArtigosMilAnunciosModel(tabela)).ToList();
        }


        /// <summary>
        /// Builds a filtered listing in which every supplied filter is joined with AND. A null
        /// argument, and in most cases a non-positive one, skips its filter. Page and size are
        /// optional, and totalRegistos and nrViaturas are filled only in the cases described below.
        /// </summary>
        public List<ArtigosListagemModel> DevolveListagemArtigos(int id, string referencia, string referenciaSegunda,
            int? idFamilia, int? idSubFamilia, string marca, string modelo,
            int? pagina, int? nRecords, int? qtdMin, int? qtdMax, int? precoMin, int? precoMax, int? inLocalizacao,
            int? idPublicado, int? idNaoPublicado, bool? mostraInativos, string livre,
            out int totalRegistos, out int nrViaturas)
        {
            // NrViaturas is always 0 in these rows; the real vehicle count is returned through the
            // out parameter instead. Imagem holds the path of the image with the lowest inOrdem,
            // or an empty string when the article has none. The base WHERE clause lets every later
            // filter start with AND.
            string sql = "SELECT      inNumero,       teDesignacao,      teReferencia,      teReferencia_Segunda,      moPreco_Venda,      nuTaxa,      teLocalizacao,      inLocalizacao,      nuStock_Real,      inFamilia,      inSubFamilia,      loInactivo,      meObservacoes,      0 'NrViaturas',     ISNULL(( "+
                                        "	select top 1 tbWebS_ArtigosImagens.teCaminho "+
                                        "	from tbWebS_ArtigosImagens "+
                                    " where inArtigo=tbArtigos.inNumero order by inOrdem "+
                                        "),'') 'Imagem'"+
        "  FROM tbArtigos      LEFT JOIN tbIva on tbArtigos.byIva=tbIva.byCodigo   WHERE inNumero> 0 ";

            // Counts active vehicles, narrowed only by the marca and modelo filters further down.
            string sqlNrViaturas = " select count(*) from tbViaturas "+
                                    " where loInactivo=0 ";

            // Starts from the same base condition as the row query and must receive the same
            // filters, so that the total matches the rows that paging walks through.
            string sqlTotalResgistos = "SELECT COUNT(*) FROM tbArtigos WHERE inNumero> 0";

            // Escapes every text filter once, before any of them is concatenated into the three
            // queries.
            referencia = EscapaSql(referencia);
            referenciaSegunda = EscapaSql(referenciaSegunda);
            livre = EscapaSql(livre);
            marca = EscapaSql(marca);
            modelo = EscapaSql(modelo);

            if (!string.IsNullOrEmpty(referencia))
            {
                // The primary reference must match exactly, unlike the other text filters, which
                // match a substring.
                sql += " AND tbArtigos.teReferencia = '" + referencia + "' ";
                sqlTotalResgistos += " AND tbArtigos.teReferencia = '" + referencia + "' ";
            }
            if (!string.IsNullOrEmpty(referenciaSegunda))
            {
                // Spaces are removed from both the stored value and the pattern. For example, a
                // search for "ab 1" becomes '%ab1%', which matches a stored "XAB 12" because it
                // compares as "XAB12".
                sql += " AND replace(tbArtigos.teReferencia_Segunda,' ','') LIKE replace('%" + referenciaSegunda + "%',' ','') ";
                sqlTotalResgistos += " AND replace(tbArtigos.teReferencia_Segunda,' ','') LIKE replace('%" + referenciaSegunda + "%',' ','') ";
            }
            if (!string.IsNullOrEmpty(livre))
            {
                // Free text matches either the observations or any of the catalog fields teCampo3
                // to teCampo20, with spaces ignored. teCampo1 and teCampo2 are searched only by
                // the marca and modelo filters.
                sql += "" +
                    " AND     (   replace(meObservacoes,' ' ,'') like REPLACE('%" + livre + "%',' ','') or" +
                    "              inNumero in" +
                    "              (" +
                    "              select inArtigo" +
                    "              from tbWebS_CatalogosArtigos" +
                    "              where replace(teCampo3,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo4,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo5,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo6,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo7,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo8,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo9,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo10,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo11,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo12,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo13,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo14,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo15,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo16,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo17,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo18,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo19,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo20,' ','') like replace('%" + livre + "%',' ','') " +
                    "                         )" +
                "         ) ";

                // Repeats the free-text condition word for word so the count covers the same
                // articles as the rows.
                sqlTotalResgistos += "" +
                   " AND     (   replace(meObservacoes,' ' ,'') like REPLACE('%" + livre + "%',' ','') or" +
                    "              inNumero in" +
                    "              (" +
                    "              select inArtigo" +
                    "              from tbWebS_CatalogosArtigos" +
                    "              where replace(teCampo3,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo4,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo5,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo6,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo7,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo8,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo9,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                         replace(teCampo10,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo11,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo12,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo13,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo14,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo15,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo16,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo17,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo18,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo19,' ','') like replace('%" + livre + "%',' ','') OR " +
                    "                        replace(teCampo20,' ','') like replace('%" + livre + "%',' ','') " +
                    "                         )" +
                "         ) ";


            }

            // A null idFamilia fails this test, so only a positive family code adds a filter. The
            // same holds for the subfamily check below.
            if (idFamilia != null && idFamilia > 0)
            {
                sql += string.Format(" AND tbArtigos.inFamilia ={0} ", idFamilia.Value);
                sqlTotalResgistos += string.Format(" AND tbArtigos.inFamilia ={0}  ", idFamilia.Value);
            }

            if (idSubFamilia != null && idSubFamilia > 0)
            {
                sql += string.Format(" AND tbArtigos.inSubFamilia ={0} ", idSubFamilia.Value);
                sqlTotalResgistos += string.Format(" AND tbArtigos.inSubFamilia ={0}  ", idSubFamilia.Value);
            }
            // Keeps only the articles linked to the given publication. The next condition instead
            // excludes the articles of a publication, and both can apply in the same search.
            if (idPublicado != null && idPublicado.Value > 0)
            {
                sql += string.Format("  AND inNumero in (select inArtigo from tbWebS_PublicacoesArtigos where inPublicacao={0}) ", idPublicado.Value);
                sqlTotalResgistos += string.Format("  AND inNumero in (select inArtigo from tbWebS_PublicacoesArtigos where inPublicacao={0}) ", idPublicado.Value);
            }
            if (idNaoPublicado != null && idNaoPublicado.Value > 0)
            {
                sql += string.Format("  AND inNumero not in (select inArtigo from tbWebS_PublicacoesArtigos where inPublicacao={0}) ", idNaoPublicado.Value);
                sqlTotalResgistos += string.Format("  AND inNumero not in (select inArtigo from tbWebS_PublicacoesArtigos where inPublicacao={0}) ", idNaoPublicado.Value);
            }

           

            // An id of zero or below leaves every article number eligible.
            if(id > 0)
            {
                sql += string.Format(" AND tbArtigos.inNumero ={0} ", id);
                sqlTotalResgistos += string.Format(" AND tbArtigos.inNumero ={0}  ", id);
            }

            if (!string.IsNullOrEmpty(marca))
            {
                // The article filter matches marca against teCampo1 with spaces ignored. The
                // vehicle count matches teMarca with a plain LIKE that keeps spaces, so the two
                // can disagree on inputs that contain spaces.
                sql += " AND inNumero in (select inArtigo from tbWebS_CatalogosArtigos where  replace(teCampo1,' ','') LIKE replace('%" + marca + "%',' ','')) ";
                sqlNrViaturas += " AND teMarca like '%" + marca + "%' ";
                sqlTotalResgistos += " AND inNumero in (select inArtigo from tbWebS_CatalogosArtigos where replace(teCampo1,' ','') LIKE replace('%" + marca + "%',' ',''))  ";
            }

            if (!string.IsNullOrEmpty(modelo))
            {
                sql += " AND  inNumero in (select inArtigo from tbWebS_CatalogosArtigos where replace(teCampo2,' ','') LIKE replace('%" + modelo + "%',' ',''))  ";
                sqlNrViaturas += " AND teModelo like '%" + modelo + "%' ";
                sqlTotalResgistos += " AND inNumero in (select inArtigo from tbWebS_CatalogosArtigos where replace(teCampo2,' ','') LIKE replace('%" + modelo + "%',' ',''))  ";
            }

            // A comparison with a null int? is false in C#, so a null bound adds no filter. Zero
            // is a real bound: qtdMin 0 excludes articles with negative stock. The price bounds
            // below work the same way, with whole numbers compared against the money column.
            if (qtdMin >= 0)
            {
                sql += string.Format(" AND tbArtigos.nuStock_Real >={0} ", qtdMin);
                sqlTotalResgistos += string.Format(" AND tbArtigos.nuStock_Real >={0}  ", qtdMin);
            }

            if (qtdMax >= 0)
            {
                sql += string.Format(" AND tbArtigos.nuStock_Real <={0} ", qtdMax);
                sqlTotalResgistos += string.Format(" AND tbArtigos.nuStock_Real <={0}  ", qtdMax);
            }

            if (precoMin >= 0)
            {
                sql += string.Format(" AND tbArtigos.moPreco_Venda >={0} ", precoMin);
                sqlTotalResgistos += string.Format(" AND tbArtigos.moPreco_Venda >={0}  ", precoMin);
            }

            if (precoMax >= 0)
            {
                sql += string.Format(" AND tbArtigos.moPreco_Venda <={0} ", precoMax);
                sqlTotalResgistos += string.Format(" AND tbArtigos.moPreco_Venda <={0}  ", precoMax);
            }

            // A null or zero inLocalizacao skips the location filter.
            if (inLocalizacao>0)
                {
                sql += string.Format(" AND tbArtigos.inLocalizacao={0} ", inLocalizacao);
                sqlTotalResgistos += string.Format(" AND tbArtigos.inLocalizacao={0}  ", inLocalizacao);
            }

            // Inactive rows are hidden only when mostraInativos is false. A null or true value
            // leaves both active and inactive articles in the result.
            if(mostraInativos!=null)
            {
                if(mostraInativos!=true)
                {
                    sql += " AND tbArtigos.loInactivo = 0  ";
                    sqlTotalResgistos += " AND tbArtigos.loInactivo = 0   ";
                }
            }

           

            // The ORDER BY must come before the OFFSET/FETCH clause added for paging, because SQL
            // Server accepts OFFSET only after an ORDER BY.
            sql += " ORDER BY tbArtigos.inNumero ";
            nrViaturas = 0;
            //devolve numero de viaturas no caso de ser um catalogo
            if(!string.IsNullOrEmpty(marca) || !string.IsNullOrEmpty(modelo))
            {
                // The vehicle count runs only when marca or modelo was given; otherwise nrViaturas
                // stays 0. The count is read from the first column of the first row.
                nrViaturas = int.Parse(coneccao.GetRegistos(sqlNrViaturas).Tables[0].Rows[0].ItemArray[0].ToString());
            }

            // When no paging is requested, totalRegistos stays 0 instead of holding the number of
            // matching rows.
            totalRegistos = 0;

            if (pagina != null && nRecords != null)
            {
                if (pagina > 0 && nRecords > 0)
                {
                    // The page number is 1-based here and becomes 0-based. For example, pagina 3
                    // with nRecords 20 gives skip 40, so rows 41 to 60 are returned.
                    pagina = pagina > 0 ? pagina - 1 : pagina;
                    int skip = pagina.Value * nRecords.Value;
                    sql += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", skip, nRecords);

                    // The count query runs only in paged mode, where the caller needs the total to
                    // work out the number of pages.
                    totalRegistos = int.Parse(coneccao.GetRegistos(sqlTotalResgistos).Tables[0].Rows[0].ItemArray[0].ToString());
                }
            }

            // Without paging, this returns every matching article in inNumero order.
            return coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
            .Select(tabela => new ArtigosListagemModel(tabela)).ToList();
        }


        /// <summary>
        /// Overwrites all the listed columns of the row whose inNumero matches the model.
        /// saiMensagem starts as "0" and is always replaced. The result is true whenever SetExecuta
        /// throws no exception, including when no row matched.
        /// </summary>
        public bool AtualizaRegisto(Model.Gestoc.tbArtigos_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE tbArtigos");
            sql.Append("      SET");
            sql.Append("         teDesignacao = @teDesignacao");
            sql.Append("         ,teReferencia = @teReferencia");
            sql.Append("         ,inFamilia = @inFamilia");
            sql.Append("         ,inSubFamilia = @inSubFamilia");
            sql.Append("         ,teUnidade = @teUnidade");
            sql.Append("         ,meObservacoes = @meObservacoes");
            sql.Append("         ,byIva = @byIva");
            sql.Append("         ,moPreco_Venda = @moPreco_Venda");
            sql.Append("         ,nuStock_Real = @nuStock_Real");
            sql.Append("         ,teReferencia_Segunda = @teReferencia_Segunda");
            sql.Append("         ,loInactivo = @loInactivo");
            sql.Append("         ,inLocalizacao = @inLocalizacao");
            sql.Append("         ,teLocalizacao = @teLocalizacao");
            sql.Append("      WHERE");
            sql.Append("		        inNumero = @inNumero");
            sql.Append("     ");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // The article number, price and stock are passed as boxed values. Family, subfamily,
            // VAT code, inactive flag and location number are passed as strings, which leaves
            // their conversion to the database side.
            parametros.Add(new Connection.ParametrosSql("@inNumero", (object)modelo.inNumero));
            parametros.Add(new Connection.ParametrosSql("@teDesignacao", modelo.teDesignacao));
            parametros.Add(new Connection.ParametrosSql("@teReferencia", modelo.teReferencia));
            parametros.Add(new Connection.ParametrosSql("@inFamilia", modelo.inFamilia.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inSubFamilia", modelo.inSubFamilia.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teUnidade", modelo.teUnidade));
            parametros.Add(new Connection.ParametrosSql("@byIva", modelo.byIva.ToString()));
            parametros.Add(new Connection.ParametrosSql("@moPreco_Venda", (object)modelo.moPreco_Venda));
            parametros.Add(new Connection.ParametrosSql("@nuStock_Real", (object)modelo.nuStock_Real));
            parametros.Add(new Connection.ParametrosSql("@teReferencia_Segunda", modelo.teReferencia_Segunda));
            parametros.Add(new Connection.ParametrosSql("@meObservacoes", modelo.meObservacoes));
            parametros.Add(new Connection.ParametrosSql("@loInactivo", modelo.loInactivo.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inLocalizacao", modelo.inLocalizacao.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teLocalizacao", modelo.teLocalizacao.ToString()));
            
            // Any exception from the update becomes a false result, with its message in
            // saiMensagem.
            try
            {
                coneccao.SetExecuta(sql.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Matches by teReferencia, so every article with that reference is deactivated, and its
        /// price and stock are both set to zero in the same statement.
        /// </summary>
        public bool InativaArtigo(string referencia,  out string saiMensagem)
        {
            saiMensagem = "";
            

            string sql = "UPDATE tbArtigos SET loInactivo=1,moPreco_Venda=0,nuStock_Real=0 WHERE teReferencia='" + EscapaSql(referencia) + "' ";
            try
            {
                coneccao.SetExecuta(sql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public bool AlteraPreco(int inArtigo,decimal preco, out string saiMensagem)
        {
            saiMensagem = "";


            // decimal.ToString follows the current culture. Replacing the comma makes a value such
            // as 12,50 become 12.50, the decimal form SQL expects.
            string sql = string.Format( "UPDATE tbArtigos SET moPreco_Venda={0} WHERE inNumero={1} ",
                preco.ToString().Replace(",","."),inArtigo);
            try
            {
                coneccao.SetExecuta(sql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        public bool AlteraLocalizaco(int inArtigo,string localizacao,int inLocalizacao ,out string saiMensagem)
        {
            saiMensagem = "";
            // The text location is escaped and quoted, while the numeric location and the article
            // number are written in directly as integers.
            string sql = string.Format("UPDATE tbArtigos SET teLocalizacao='{0}' ,inLocalizacao={1} WHERE inNumero={2} ",EscapaSql(localizacao),inLocalizacao ,inArtigo);
            try
            {
                coneccao.SetExecuta(sql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Checks the second reference (teReferencia_Segunda), not teReferencia, and counts active
        /// articles only. An inactive article with the same reference therefore does not count as
        /// existing.
        /// </summary>
        public bool ExisteReferencia(string referencia)
        {
            string sql= "SELECT COUNT(*) FROM tbArtigos WHERE teReferencia_Segunda='" + EscapaSql(referencia) + "' and loInactivo=0";

            // GetValor returns the count as text, which is parsed and compared with zero.
            return int.Parse( coneccao.GetValor(sql))>0;

        }

        /// <summary>
        /// True only when the article's real stock is above zero; zero or negative stock gives
        /// false.
        /// </summary>
        public bool ExisteStock(int id)
        {
            string sql = string.Format("SELECT nuStock_Real FROM tbArtigos WHERE inNumero={0}",id);

            return decimal.Parse(coneccao.GetValor(sql)) > 0;
        }

        /// <summary>
        /// True only when the article's sale price is above zero, the same test that the
        /// MilAnuncios listing applies.
        /// </summary>
        public bool ExistePreco(int id)
        {
            string sql = string.Format("SELECT moPreco_Venda FROM tbArtigos WHERE inNumero={0}", id);

            return decimal.Parse(coneccao.GetValor(sql)) > 0;
        }

    }
}
