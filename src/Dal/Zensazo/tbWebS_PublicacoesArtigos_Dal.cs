/*
 * Reads and writes tbWebS_PublicacoesArtigos, which links an article (inArtigo) to a publication
 * (inPublicacao), and computes article lists per inProtocolo value 1, 2 and 3. The
 * DevolveArtigoPublicar methods select articles that qualify for a protocol and are not yet linked
 * to a publication of that protocol. The DevolveArtigosRemover methods return articles already
 * linked under a protocol. DevolveArtigoRemoverStock and DevolveArtigosAlterarStd pick existing
 * links by stock state and by family pair. Write methods catch exceptions and report them as false
 * with "Erro - " plus the message, or true with "OK".
 */
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
   public class tbWebS_PublicacoesArtigos_Dal
    {
        /// <summary>
        /// Created once per instance from the bd string. Every query and statement in this class
        /// runs through it.
        /// </summary>
        Connection coneccao;
        public tbWebS_PublicacoesArtigos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Inserts one link row stamped with the server's GETDATE(). The INSERT has no column list,
        /// so the table's columns must be, in order: article, publication, code, date, user. Null
        /// teCodigo or teUtilizador are stored as empty strings, and any exception from SetExecuta
        /// becomes a false return with its message.
        /// </summary>
        public bool AdiconarRegisto(tbWebS_PublicacoesArtigos_Model modelo, out string saiMensagem)
        {
            StringBuilder strTrx = new StringBuilder();
            strTrx.Append("INSERT INTO tbWebS_PublicacoesArtigos " +
                                        "VALUES" +
                                        "(@inArtigo," +
                                        "@inPublicacao," +
                                        "@teCodigo," +
                                        "GETDATE()," +
                                        "@teUtilizador) ");
            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            param.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo));
            param.Add(new Connection.ParametrosSql("@inPublicacao", modelo.inPublicacao));
            param.Add(new Connection.ParametrosSql("@teCodigo", modelo.teCodigo ?? ""));
            param.Add(new Connection.ParametrosSql("@teUtilizador", modelo.teUtilizador ?? ""));
            try
            {
                this.coneccao.SetExecuta(strTrx.ToString(), param);

                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }


        /// <summary>
        /// Deletes the link for the pair inArtigo and inPublicacao, whose values are formatted into
        /// the SQL text. The affected row count is not read, so a pair with no row still returns
        /// true unless SetExecuta throws.
        /// </summary>
        public bool ApagaRegisto(tbWebS_PublicacoesArtigos_Model modelo, out string saiMensagem)
        {
            StringBuilder strTrx = new StringBuilder();
            strTrx.Append(string.Format(" DELETE FROM tbWebS_PublicacoesArtigos WHERE inArtigo={0} and inPublicacao = {1} ",
                                            modelo.inArtigo ,
                                            modelo.inPublicacao));
            try
            {
                coneccao.SetExecuta(strTrx.ToString());
                saiMensagem = "OK";
                return true;
            }
            catch (Exception erro)
            {
                saiMensagem = "Erro - " + erro.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the link for one article and publication pair. When no row matches,
        /// FirstOrDefault on the empty table yields null.
        /// </summary>
        public  tbWebS_PublicacoesArtigos_Model DevolveRegisto(int idArtigo,int idPublicacao)
        {
            string sql = @"select inArtigo,inPublicacao,teCodigo,teUtilizador,dhData from tbWebS_PublicacoesArtigos " +
                   string.Format("where inArtigo={0} and inPublicacao={1}", idArtigo, idPublicacao);

            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => new tbWebS_PublicacoesArtigos_Model(tabela)).FirstOrDefault();

            return resSql;
        }
        /// <summary>
        /// Returns every link of one article, one element per linked publication. The list is empty
        /// when the article has no links.
        /// </summary>
        public List<tbWebS_PublicacoesArtigos_Model> DevolveRegisto(int idArtigo)
        {
            string sql = @"select inArtigo,inPublicacao,teCodigo,teUtilizador,dhData from tbWebS_PublicacoesArtigos " +
                   string.Format("where inArtigo={0} ", idArtigo);

            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => new tbWebS_PublicacoesArtigos_Model(tabela)).ToList();

            return resSql;
        }

        /// <summary>
        /// Builds an IN list from the ids: [5, 8] gives "in (5,8)". At least one id is required,
        /// because an empty list yields "in ()", which SQL Server rejects, and the exception from
        /// GetRegistos is not caught here.
        /// </summary>
        public List< tbWebS_PublicacoesArtigos_Model> DevolveRegistos(List<int> idArtigo)
        {
            string ids = string.Join(",", idArtigo);
            string sql = @"select inArtigo,inPublicacao,teCodigo,teUtilizador,dhData from tbWebS_PublicacoesArtigos where inArtigo in (" + ids + ") ";

            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => new tbWebS_PublicacoesArtigos_Model(tabela)).ToList();

            return resSql;
        }


        /// <summary>
        /// Returns article numbers that qualify for inProtocolo=1, selected in three nested steps.
        /// The innermost query keeps articles with nuStock_Real and moPreco_Venda above zero, whose
        /// family and subfamily appear in tbWebS_StdAssociacaoSubFamilias, and that have at least
        /// one tbWebS_CatalogosArtigos row. The middle query keeps those with at least one
        /// tbWebS_ArtigosImagens row. The outer query keeps articles whose family pair has a
        /// tbWebS_CatalogosDefinicoes row with loStd=1, and drops any article already linked to a
        /// publication with inProtocolo=1.
        /// </summary>
        public  List<int> DevolveArtigoPublicarStd()
        {
            // TOP 100000 has no ORDER BY, so when more articles qualify, SQL Server chooses which
            // ones are kept. An article is listed once per matching tbWebS_CatalogosDefinicoes
            // row, so several rows with loStd=1 for the same family pair repeat it.
            string sql = @"select ArtConv.inNumero from  ( " +
	                       @"select  top 100000   Art.inNumero,Art.inFamilia,Art.inSubFamilia "+
	                       @"from  "+
	                       @"( "+
		                      @"select tbArtigos.inNumero,tbArtigos.inFamilia,tbArtigos.inSubFamilia "+
		                      @"from tbArtigos            inner join tbWebS_StdAssociacaoSubFamilias on tbArtigos.inFamilia=tbWebS_StdAssociacaoSubFamilias.inFamilia and tbArtigos.inSubFamilia= tbWebS_StdAssociacaoSubFamilias.inSubFamilia "+
			                            @"inner join tbWebS_CatalogosArtigos on tbWebS_CatalogosArtigos.inArtigo=tbArtigos.inNumero "+
		                      @"where tbArtigos.nuStock_Real>0 and tbArtigos.moPreco_Venda>0  "+
		                      @"GROUP by tbArtigos.inNumero,tbArtigos.inFamilia,tbArtigos.inSubFamilia "+
		                      @"having count(tbWebS_CatalogosArtigos.inCodigo)>0 "+
	                       @") as Art "+
	                       @"inner join tbWebS_ArtigosImagens on tbWebS_ArtigosImagens.inArtigo=Art.inNumero "+
	                       @"GROUP by Art.inNumero,Art.inFamilia,Art.inSubFamilia "+
	                       @"having count(tbWebS_ArtigosImagens.inArtigo)>0 ) ArtConv " +
                           @" inner join tbWebS_CatalogosDefinicoes on ArtConv.inFamilia=tbWebS_CatalogosDefinicoes.inFamilia and ArtConv.inSubFamilia=tbWebS_CatalogosDefinicoes.inSubFamilia "+
                           @" where loStd=1 and ArtConv.inNumero not in ( " +
												        @"select inArtigo " +
													    @"from tbWebS_PublicacoesArtigos " +
														@"inner join tbWebS_Publicacoes on tbWebS_Publicacoes.inCodigo=tbWebS_PublicacoesArtigos.inPublicacao "+
												        @"where inProtocolo=1) ";

           
            // Only the first column is read and parsed with int.Parse, so inNumero must stay first
            // in the outer select.
            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => int.Parse(tabela.ItemArray[0].ToString()))
                .ToList();

            return resSql;
        }

        /// <summary>
        /// Uses the same nested selection as DevolveArtigoPublicarStd, with two differences. There
        /// is no join to tbWebS_StdAssociacaoSubFamilias, so an article of any family pair can pass
        /// the inner steps. The outer filter uses loCustoJusto=1 and excludes articles already
        /// linked under inProtocolo=2.
        /// </summary>
        public List<int> DevolveArtigoPublicarCustoJusto()
        {
            string sql = @"select ArtConv.inNumero from  ( " +
                       @"select  top 100000   Art.inNumero,Art.inFamilia,Art.inSubFamilia " +
                       @"from  " +
                       @"( " +
                          @"select tbArtigos.inNumero,tbArtigos.inFamilia,tbArtigos.inSubFamilia " +
                          @"from tbArtigos " +
                                @"inner join tbWebS_CatalogosArtigos on tbWebS_CatalogosArtigos.inArtigo=tbArtigos.inNumero " +
                          @"where tbArtigos.nuStock_Real>0 and tbArtigos.moPreco_Venda>0  " +
                          @"GROUP by tbArtigos.inNumero,tbArtigos.inFamilia,tbArtigos.inSubFamilia " +
                          @"having count(tbWebS_CatalogosArtigos.inCodigo)>0 " +
                       @") as Art " +
                       @"inner join tbWebS_ArtigosImagens on tbWebS_ArtigosImagens.inArtigo=Art.inNumero " +
                       @"GROUP by Art.inNumero,Art.inFamilia,Art.inSubFamilia " +
                       @"having count(tbWebS_ArtigosImagens.inArtigo)>0 ) ArtConv " +
                       @" inner join tbWebS_CatalogosDefinicoes on ArtConv.inFamilia=tbWebS_CatalogosDefinicoes.inFamilia and ArtConv.inSubFamilia=tbWebS_CatalogosDefinicoes.inSubFamilia " +
                       @" where loCustoJusto=1 and ArtConv.inNumero not in ( " +
                                                    @"select inArtigo " +
                                                    @"from tbWebS_PublicacoesArtigos " +
                                                    @"inner join tbWebS_Publicacoes on tbWebS_Publicacoes.inCodigo=tbWebS_PublicacoesArtigos.inPublicacao " +
                                                    @"where inProtocolo=2) ";

           

            // The first column is parsed with int.Parse, so a NULL inNumero would make the parse
            // throw.
            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => int.Parse(tabela.ItemArray[0].ToString()))
                .ToList();


            return resSql;
        }

        /// <summary>
        /// Uses the same selection as DevolveArtigoPublicarCustoJusto, but keeps family pairs with
        /// loEbay=1 and excludes articles already linked under inProtocolo=3.
        /// </summary>
        public List<int> DevolveArtigoPublicarEbay()
        {
            string sql = @"select ArtConv.inNumero from  ( " +
                      @"select  top 100000   Art.inNumero,Art.inFamilia,Art.inSubFamilia " +
                      @"from  " +
                      @"( " +
                         @"select tbArtigos.inNumero,tbArtigos.inFamilia,tbArtigos.inSubFamilia " +
                         @"from tbArtigos " +
                               @"inner join tbWebS_CatalogosArtigos on tbWebS_CatalogosArtigos.inArtigo=tbArtigos.inNumero " +
                         @"where tbArtigos.nuStock_Real>0 and tbArtigos.moPreco_Venda>0  " +
                         @"GROUP by tbArtigos.inNumero,tbArtigos.inFamilia,tbArtigos.inSubFamilia " +
                         @"having count(tbWebS_CatalogosArtigos.inCodigo)>0 " +
                      @") as Art " +
                      @"inner join tbWebS_ArtigosImagens on tbWebS_ArtigosImagens.inArtigo=Art.inNumero " +
                      @"GROUP by Art.inNumero,Art.inFamilia,Art.inSubFamilia " +
                      @"having count(tbWebS_ArtigosImagens.inArtigo)>0 ) ArtConv " +
                      @" inner join tbWebS_CatalogosDefinicoes on ArtConv.inFamilia=tbWebS_CatalogosDefinicoes.inFamilia and ArtConv.inSubFamilia=tbWebS_CatalogosDefinicoes.inSubFamilia " +
                      @" where loEbay=1 and ArtConv.inNumero not in ( " +
                                            @"select inArtigo " +
                                            @"from tbWebS_PublicacoesArtigos " +
                                            @"inner join tbWebS_Publicacoes on tbWebS_Publicacoes.inCodigo=tbWebS_PublicacoesArtigos.inPublicacao " +
                                            @"where inProtocolo=3) ";

          

            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => int.Parse(tabela.ItemArray[0].ToString()))
                .ToList();


            return resSql;
        }

        /// <summary>
        /// Returns every article linked to any publication with inProtocolo=1, with no stock, price
        /// or image check. An article linked to two such publications appears twice.
        /// </summary>
        public List<int> DevolveArtigosRemoverStd()
        {
            string sql = @"select inArtigo   from tbWebS_PublicacoesArtigos "+
                        @"inner join tbWebS_Publicacoes on tbWebS_Publicacoes.inCodigo=tbWebS_PublicacoesArtigos.inPublicacao "+
                        @"where inProtocolo=1";

            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => int.Parse(tabela.ItemArray[0].ToString()))
                .ToList();


            return resSql;
        }
        /// <summary>
        /// Works like DevolveArtigosRemoverStd, but for publications with inProtocolo=2.
        /// </summary>
        public List<int> DevolveArtigosRemoverCustoJusto()
        {
            string sql = @"select inArtigo   from tbWebS_PublicacoesArtigos " +
                        @"inner join tbWebS_Publicacoes on tbWebS_Publicacoes.inCodigo=tbWebS_PublicacoesArtigos.inPublicacao " +
                        @"where inProtocolo=2";

            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => int.Parse(tabela.ItemArray[0].ToString()))
                .ToList();


            return resSql;
        }
        /// <summary>
        /// Works like DevolveArtigosRemoverStd, but for publications with inProtocolo=3.
        /// </summary>
        public List<int> DevolveArtigosRemoverEbay()
        {
            string sql = @"select inArtigo   from tbWebS_PublicacoesArtigos " +
                        @"inner join tbWebS_Publicacoes on tbWebS_Publicacoes.inCodigo=tbWebS_PublicacoesArtigos.inPublicacao " +
                        @"where inProtocolo=3";

            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => int.Parse(tabela.ItemArray[0].ToString()))
                .ToList();


            return resSql;
        }

        /// <summary>
        /// Returns links, across all publications, whose article has nuStock_Real of zero or less
        /// or loInactivo=1. Item1 is the article and Item2 the publication, the same two values
        /// ApagaRegisto filters on.
        /// </summary>
        public List<Tuple<int,int>> DevolveArtigoRemoverStock()
        {
            string sql = @"select inArtigo ,inPublicacao   from tbWebS_PublicacoesArtigos  " +
                          @"inner join tbArtigos on tbArtigos.inNumero=tbWebS_PublicacoesArtigos.inArtigo " +
                          @"where nuStock_Real<=0 OR tbArtigos.loInactivo=1";

            // Both columns go through int.Parse, and the select order fixes which value lands in
            // Item1 and which in Item2.
            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => new  Tuple<int,int>(int.Parse(tabela.ItemArray[0].ToString()), int.Parse(tabela.ItemArray[1].ToString())))
                .ToList();


            return resSql;
        }



        /// <summary>
        /// Returns article number and link code for links with inPublicacao=1 whose article's
        /// family and subfamily match one of the pairs listed in the WHERE clause. Unlike the other
        /// selections it filters on the publication itself, not on inProtocolo. A NULL teCodigo
        /// comes back as an empty string, because DBNull.ToString returns empty text.
        /// </summary>
        public List<Tuple<int, string>> DevolveArtigosAlterarStd()
        {
            // Each OR group must match both inFamilia and inSubFamilia. Changing which articles
            // qualify means editing this list of pairs, and the closing parenthesis after the last
            // pair ends the whole OR group.
            string sql = $@"  SELECT inArtigo,tbWebS_PublicacoesArtigos.teCodigo " +
                          @"                                                               FROM tbWebS_PublicacoesArtigos " +
                              @"                                                               inner join tbArtigos on tbWebS_PublicacoesArtigos.inArtigo= tbArtigos.inNumero " +
                             @"          where tbWebS_PublicacoesArtigos.inPublicacao=1 AND " +
                             @"                                             ((tbArtigos.inFamilia=42 AND tbArtigos.inSubFamilia=2) OR " +
                                  @"                                   (tbArtigos.inFamilia=42 AND tbArtigos.inSubFamilia=99) OR " +
                                  @"                                   (tbArtigos.inFamilia=42 AND tbArtigos.inSubFamilia=113) OR " +
                                  @"                                  (tbArtigos.inFamilia=42 AND tbArtigos.inSubFamilia=114) OR " +
                                  @"                                  (tbArtigos.inFamilia=47 AND tbArtigos.inSubFamilia=41) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=1) OR " +
                                   @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=2) OR " +
                                   @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=3) OR " +
                                   @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=4) OR " +
                                   @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=5) OR " +
                                   @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=8) OR " +
                                   @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=12) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=14) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=54) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=58) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=72) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=73) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=81) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=91) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=93) OR " +
                                  @"                                   (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=105) OR " +
                                  @"                                  (tbArtigos.inFamilia=52 AND tbArtigos.inSubFamilia=132) OR " +
                                  @"                                  (tbArtigos.inFamilia=58 AND tbArtigos.inSubFamilia=50) OR " +
                                  @"                                   (tbArtigos.inFamilia=58 AND tbArtigos.inSubFamilia=59) OR " +
                                  @"                                   (tbArtigos.inFamilia=59 AND tbArtigos.inSubFamilia=52) OR " +
                                  @"                                   (tbArtigos.inFamilia=72 AND tbArtigos.inSubFamilia=2) OR " +
                                   @"                                   (tbArtigos.inFamilia=72 AND tbArtigos.inSubFamilia=3) OR " +
                                   @"                                   (tbArtigos.inFamilia=72 AND tbArtigos.inSubFamilia=4) OR " +
                                   @"                                   (tbArtigos.inFamilia=72 AND tbArtigos.inSubFamilia=5) OR " +
                                   @"                                   (tbArtigos.inFamilia=82 AND tbArtigos.inSubFamilia=1) OR " +
                                   @"                                   (tbArtigos.inFamilia=82 AND tbArtigos.inSubFamilia=3) OR " +
                                   @"                                   (tbArtigos.inFamilia=82 AND tbArtigos.inSubFamilia=4) OR " +
                                   @"                                   (tbArtigos.inFamilia=82 AND tbArtigos.inSubFamilia=49) OR " +
                                  @"                                   (tbArtigos.inFamilia=82 AND tbArtigos.inSubFamilia=53) OR " +
                                  @"                                   (tbArtigos.inFamilia=82 AND tbArtigos.inSubFamilia=66) OR " +
                                  @"                                   (tbArtigos.inFamilia=82 AND tbArtigos.inSubFamilia=116) OR " +
                                  @"                                  (tbArtigos.inFamilia=85 AND tbArtigos.inSubFamilia=79) OR " +
                                  @"                                   (tbArtigos.inFamilia=85 AND tbArtigos.inSubFamilia=80) OR " +
                                  @"                                   (tbArtigos.inFamilia=85 AND tbArtigos.inSubFamilia=114) OR " +
                                  @"                                  (tbArtigos.inFamilia=89 AND tbArtigos.inSubFamilia=44) OR " +
                                  @"                                   (tbArtigos.inFamilia=89 AND tbArtigos.inSubFamilia=71) OR " +
                                  @"                                   (tbArtigos.inFamilia=89 AND tbArtigos.inSubFamilia=110) OR " +
                                  @"                                  (tbArtigos.inFamilia=89 AND tbArtigos.inSubFamilia=113) OR " +
                                  @"                                  (tbArtigos.inFamilia=94 AND tbArtigos.inSubFamilia=104) OR " +
                                  @"                                  (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=17) OR " +
                                   @"                                   (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=20) OR " +
                                   @"                                   (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=22) OR " +
                                   @"                                   (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=46) OR " +
                                   @"                                   (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=47) OR " +
                                   @"                                   (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=61) OR " +
                                   @"                                   (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=83) OR " +
                                   @"                                   (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=90) OR " +
                                   @"                                   (tbArtigos.inFamilia=6 AND tbArtigos.inSubFamilia=108))";


            // Item1 is the parsed article number and Item2 the link code as text.
            var resSql = this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                .Select(tabela => new Tuple<int, string>(int.Parse(tabela.ItemArray[0].ToString()), tabela.ItemArray[1].ToString()))
                .ToList();


            return resSql;
        }

        public bool InsereListagemStd(List<string> listaArtigos, out string saiMensagem)
        {
            StringBuilder strTrx = new StringBuilder();
            string sql = "INSERT INTO tbWebS_Std VALUES ";
            List<Connection.ParametrosSql> param = new List<Connection.ParametrosSql>();
            int indice = 0;
            foreach (var artId in listaArtigos)
            {
                sql += " (" + "@artigo" + indice + ")" + ",";
                param.Add(new Connection.ParametrosSql("@artigo" + indice, artId ?? ""));
                indice++;
            }
            // Drops the trailing comma. With an empty list there is no comma, so the final space
            // is removed instead, the SQL ends at VALUES, SetExecuta throws and the method returns
            // false.
            sql = sql.Substring(0, sql.Length - 1);
            strTrx.Append(sql);

            try
            {
                // SQL Server accepts at most 1000 rows in one VALUES list and 2100 parameters per
                // request. A longer list fails here and is reported as false.
                coneccao.SetExecuta(strTrx.ToString(), param);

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
