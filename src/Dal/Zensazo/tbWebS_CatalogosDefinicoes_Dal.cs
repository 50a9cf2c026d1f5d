/*
 * Reads and writes rows of tbWebS_CatalogosDefinicoes, which these methods address by a family and
 * subfamily pair. Each row holds a code, a counter, a weight, twenty titles with twenty matching
 * flags, several description texts with their flags, a user and a date. The methods build SQL text
 * and send it through the single Connection held in coneccao. Reads go through GetRegistos and
 * turn each DataRow of the first returned table into a tbWebS_CatalogosDefinicoes_Model. Writes go
 * through SetExecuta and report success or failure through a bool and an out message. The three
 * reads share one SELECT that left joins tbFamilias and tbSubFamilias to add two description
 * columns, and they differ only in their WHERE and ORDER BY.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace Dal.Zensazo
{
    /// <summary>
    /// Class: tbWebS_CatalogosDefinicoes_Dal
    /// Data de Criação: 2019-05-07
    /// Observações: Class que faz a interação com a tabela tbWebS_CatalogosDefinicoes
    /// </summary>
    public class tbWebS_CatalogosDefinicoes_Dal
    {
        #region Variaveis

        /// <summary>
        /// The one Connection shared by every method of an instance. It is set once in the
        /// constructor from the bd string and never replaced, so every query and command made by
        /// this object goes through it.
        /// </summary>
        private Connection coneccao;
        #endregion

        #region Constructor
        /// <summary>
        /// Class: tbWebS_CatalogosDefinicoes_Dal
        /// Metodo: Construtor
        /// Data de Criação: 2019-05-07
        /// </summary>
        /// <param name="bd">String de conecção a BD</param>
        public tbWebS_CatalogosDefinicoes_Dal(string bd)
        {
            // The bd string is passed to Connection unchecked and not kept anywhere else, so the
            // object can only talk to whatever that string describes.
            this.coneccao = new Connection(bd);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Class: tbWebS_CatalogosDefinicoes_Dal
        /// Metodo: Sobrecarga do método de Devolve Registo
        /// Data de Criação: 2019-05-07
        /// </summary>
        /// <param name="idFamilia">Inteiro do id da Família</param>
        /// <param name="idSubFamilia">Inteiro do id da SubFamilia</param>
        /// <returns>Retorna o Model preenchido caso exista no else retorna null</returns>
        public Model.Zensazo.tbWebS_CatalogosDefinicoes_Model DevolveRegisto(int idFamilia, int idSubFamilia)
        {

            // The left joins keep a definition row even when its family or subfamily has no match;
            // in that case teDescricaoFamilia or teDescricaoSubFamilia comes back NULL. The
            // subfamily join matches on both inCodigo and inFamilia, so a subfamily code is looked
            // up inside its own family. The ids are formatted into the text, so idFamilia 3 and
            // idSubFamilia 7 give "WHERE ...inFamilia=3 and ...inSubFamilia=7". The leading spaces
            // of each concatenated fragment keep the pieces from running together.
            string sql = @"   SELECT 
           tbWebS_CatalogosDefinicoes.inFamilia,
          tbWebS_CatalogosDefinicoes.inPeso,
          Familias.teDescricao 'teDescricaoFamilia',
          SubFamilias.teDescricao 'teDescricaoSubFamilia',
         tbWebS_CatalogosDefinicoes.loAtiva1,
          tbWebS_CatalogosDefinicoes.loAtiva2,
          tbWebS_CatalogosDefinicoes.loAtiva3,
          tbWebS_CatalogosDefinicoes.loAtiva4,
          tbWebS_CatalogosDefinicoes.loAtiva5,
          tbWebS_CatalogosDefinicoes.loAtiva6,
          tbWebS_CatalogosDefinicoes.loAtiva7,
          tbWebS_CatalogosDefinicoes.loAtiva8,
          tbWebS_CatalogosDefinicoes.loAtiva9,
          tbWebS_CatalogosDefinicoes.loAtiva10,
          tbWebS_CatalogosDefinicoes.loAtiva11,
          tbWebS_CatalogosDefinicoes.loAtiva12,
          tbWebS_CatalogosDefinicoes.loAtiva13,
          tbWebS_CatalogosDefinicoes.loAtiva14,
          tbWebS_CatalogosDefinicoes.loAtiva15,
          tbWebS_CatalogosDefinicoes.loAtiva16,
          tbWebS_CatalogosDefinicoes.loAtiva17,
          tbWebS_CatalogosDefinicoes.loAtiva18,
          tbWebS_CatalogosDefinicoes.loAtiva19,
          tbWebS_CatalogosDefinicoes.loAtiva20,
          tbWebS_CatalogosDefinicoes.inSubFamilia,
          tbWebS_CatalogosDefinicoes.teCodigo,
          tbWebS_CatalogosDefinicoes.inContador,
          tbWebS_CatalogosDefinicoes.teTitulo1,
          tbWebS_CatalogosDefinicoes.teTitulo2,
          tbWebS_CatalogosDefinicoes.teTitulo3,
          tbWebS_CatalogosDefinicoes.teTitulo4,
          tbWebS_CatalogosDefinicoes.teTitulo5,
          tbWebS_CatalogosDefinicoes.teTitulo6,
          tbWebS_CatalogosDefinicoes.teTitulo7,
          tbWebS_CatalogosDefinicoes.teTitulo8,
          tbWebS_CatalogosDefinicoes.teTitulo9,
          tbWebS_CatalogosDefinicoes.teTitulo10,
          tbWebS_CatalogosDefinicoes.teTitulo11,
          tbWebS_CatalogosDefinicoes.teTitulo12,
          tbWebS_CatalogosDefinicoes.teTitulo13,
          tbWebS_CatalogosDefinicoes.teTitulo14,
          tbWebS_CatalogosDefinicoes.teTitulo15,
          tbWebS_CatalogosDefinicoes.teTitulo16,
          tbWebS_CatalogosDefinicoes.teTitulo17,
          tbWebS_CatalogosDefinicoes.teTitulo18,
          tbWebS_CatalogosDefinicoes.teTitulo19,
          tbWebS_CatalogosDefinicoes.teTitulo20,
          tbWebS_CatalogosDefinicoes.teUtilizador,
          tbWebS_CatalogosDefinicoes.loStd,
          tbWebS_CatalogosDefinicoes.teDescricaoStd,
          tbWebS_CatalogosDefinicoes.loCustoJusto,
          tbWebS_CatalogosDefinicoes.teDescricaoCustoJusto,
          tbWebS_CatalogosDefinicoes.loEbay,
          tbWebS_CatalogosDefinicoes.teDescricaoEbay,
          tbWebS_CatalogosDefinicoes.teDescricaoFrances,
          tbWebS_CatalogosDefinicoes.loMilAnuncios,
          tbWebS_CatalogosDefinicoes.teDescricaoMilAnuncios,
          tbWebS_CatalogosDefinicoes.teDescricaoEspanhol,
          tbWebS_CatalogosDefinicoes.dhData
      FROM tbWebS_CatalogosDefinicoes 
        left join tbFamilias Familias on tbWebS_CatalogosDefinicoes.inFamilia=Familias.inCodigo
        left join tbSubFamilias SubFamilias on tbWebS_CatalogosDefinicoes.inSubFamilia=SubFamilias.inCodigo and tbWebS_CatalogosDefinicoes.inFamilia = SubFamilias.inFamilia " +
           string.Format("     WHERE tbWebS_CatalogosDefinicoes.inFamilia={0} and tbWebS_CatalogosDefinicoes.inSubFamilia={1}", idFamilia, idSubFamilia) + @"     ORDER BY teCodigo";

            // FirstOrDefault keeps only the first mapped row. When several rows share the pair,
            // the one that comes first in ascending teCodigo order is returned. When no row
            // matches, the result is null, and callers must check for that before using it.
            return (from tabela in this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                    select new Model.Zensazo.tbWebS_CatalogosDefinicoes_Model(tabela)).FirstOrDefault();
        }

        /// <summary>
        /// Lists the definitions whose inFamilia is above zero, narrowed by whichever of the two
        /// ids is positive. A zero or negative id means no filter on that column. For example, (0,
        /// 0) returns every row with a positive family, (4, 0) returns all subfamilies of family 4,
        /// and (0, 5) returns subfamily 5 across all families.
        /// </summary>
        public List<Model.Zensazo.tbWebS_CatalogosDefinicoes_Model> DevolveRegistos(int idFamilia, int idSubFamilia)
        {

            // This is the same column list and joins as DevolveRegisto. The fixed inFamilia>0
            // condition gives the optional filters below a WHERE to attach to. It also leaves out
            // rows whose family is zero or negative, even when both ids are zero.
            string sql = @"   SELECT 
           tbWebS_CatalogosDefinicoes.inFamilia,
          tbWebS_CatalogosDefinicoes.inPeso,
          Familias.teDescricao 'teDescricaoFamilia',
          SubFamilias.teDescricao 'teDescricaoSubFamilia',
          tbWebS_CatalogosDefinicoes.loAtiva1,
          tbWebS_CatalogosDefinicoes.loAtiva2,
          tbWebS_CatalogosDefinicoes.loAtiva3,
          tbWebS_CatalogosDefinicoes.loAtiva4,
          tbWebS_CatalogosDefinicoes.loAtiva5,
          tbWebS_CatalogosDefinicoes.loAtiva6,
          tbWebS_CatalogosDefinicoes.loAtiva7,
          tbWebS_CatalogosDefinicoes.loAtiva8,
          tbWebS_CatalogosDefinicoes.loAtiva9,
          tbWebS_CatalogosDefinicoes.loAtiva10,
          tbWebS_CatalogosDefinicoes.loAtiva11,
          tbWebS_CatalogosDefinicoes.loAtiva12,
          tbWebS_CatalogosDefinicoes.loAtiva13,
          tbWebS_CatalogosDefinicoes.loAtiva14,
          tbWebS_CatalogosDefinicoes.loAtiva15,
          tbWebS_CatalogosDefinicoes.loAtiva16,
          tbWebS_CatalogosDefinicoes.loAtiva17,
          tbWebS_CatalogosDefinicoes.loAtiva18,
          tbWebS_CatalogosDefinicoes.loAtiva19,
          tbWebS_CatalogosDefinicoes.loAtiva20,
          tbWebS_CatalogosDefinicoes.inSubFamilia,
          tbWebS_CatalogosDefinicoes.teCodigo,
          tbWebS_CatalogosDefinicoes.inContador,
          tbWebS_CatalogosDefinicoes.teTitulo1,
          tbWebS_CatalogosDefinicoes.teTitulo2,
          tbWebS_CatalogosDefinicoes.teTitulo3,
          tbWebS_CatalogosDefinicoes.teTitulo4,
          tbWebS_CatalogosDefinicoes.teTitulo5,
          tbWebS_CatalogosDefinicoes.teTitulo6,
          tbWebS_CatalogosDefinicoes.teTitulo7,
          tbWebS_CatalogosDefinicoes.teTitulo8,
          tbWebS_CatalogosDefinicoes.teTitulo9,
          tbWebS_CatalogosDefinicoes.teTitulo10,
          tbWebS_CatalogosDefinicoes.teTitulo11,
          tbWebS_CatalogosDefinicoes.teTitulo12,
          tbWebS_CatalogosDefinicoes.teTitulo13,
          tbWebS_CatalogosDefinicoes.teTitulo14,
          tbWebS_CatalogosDefinicoes.teTitulo15,
          tbWebS_CatalogosDefinicoes.teTitulo16,
          tbWebS_CatalogosDefinicoes.teTitulo17,
          tbWebS_CatalogosDefinicoes.teTitulo18,
          tbWebS_CatalogosDefinicoes.teTitulo19,
          tbWebS_CatalogosDefinicoes.teTitulo20,
          tbWebS_CatalogosDefinicoes.teUtilizador,
          tbWebS_CatalogosDefinicoes.loStd,
          tbWebS_CatalogosDefinicoes.teDescricaoStd,
          tbWebS_CatalogosDefinicoes.loCustoJusto,
          tbWebS_CatalogosDefinicoes.teDescricaoCustoJusto,
          tbWebS_CatalogosDefinicoes.loEbay,
          tbWebS_CatalogosDefinicoes.teDescricaoEbay,
          tbWebS_CatalogosDefinicoes.teDescricaoFrances,
          tbWebS_CatalogosDefinicoes.loMilAnuncios,
          tbWebS_CatalogosDefinicoes.teDescricaoMilAnuncios,
          tbWebS_CatalogosDefinicoes.teDescricaoEspanhol,
          tbWebS_CatalogosDefinicoes.dhData
      FROM tbWebS_CatalogosDefinicoes 
        left join tbFamilias Familias on tbWebS_CatalogosDefinicoes.inFamilia=Familias.inCodigo
        left join tbSubFamilias SubFamilias on tbWebS_CatalogosDefinicoes.inSubFamilia=SubFamilias.inCodigo and tbWebS_CatalogosDefinicoes.inFamilia = SubFamilias.inFamilia
      WHERE tbWebS_CatalogosDefinicoes.inFamilia>0";

            // Each optional fragment starts with a space and AND, so it can follow the fixed
            // condition alone or after the other fragment. For idFamilia 4 and idSubFamilia 0,
            // only " AND ...inFamilia = 4 " is added.
            if (idFamilia > 0)
            {
                sql += string.Format(" AND tbWebS_CatalogosDefinicoes.inFamilia = {0} ", idFamilia);
            }
            // The subfamily filter works on its own without a family filter. It then matches that
            // subfamily number under every family, since the family is not fixed.
            if (idSubFamilia > 0)
            {
                sql += string.Format(" AND tbWebS_CatalogosDefinicoes.inSubFamilia = {0} ", idSubFamilia);
            }

            // Appended last because ORDER BY must follow the whole WHERE clause. The descending
            // teCodigo order here is the reverse of the ascending order DevolveRegisto uses.
            sql += @"     ORDER BY teCodigo DESC";

            // When no row matches, ToList over the empty sequence gives an empty list, never null,
            // so callers can iterate the result directly.
            return (from tabela in this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                    select new Model.Zensazo.tbWebS_CatalogosDefinicoes_Model(tabela)).ToList();
        }

        /// <summary>
        /// Fetches the definitions for an explicit set of pairs in one query. Item1 of each tuple
        /// is taken as the family and Item2 as the subfamily, and each pair becomes one condition
        /// joined to the others with OR.
        /// </summary>
        public List<Model.Zensazo.tbWebS_CatalogosDefinicoes_Model> DevolveRegistos(List<Tuple<int, int>> subfamilias)
        {
            // An empty list returns at once without a query. With no pairs, the loop would add
            // nothing, and the trim below would then cut the last two characters of the fixed text
            // instead of a trailing OR. A null list does not satisfy this test, so it goes on to
            // the foreach, which throws NullReferenceException.
            if (subfamilias != null && subfamilias.Count == 0)
            {
                // A fresh empty list keeps the same contract as the query path, which also yields
                // an empty list when nothing matches.
                return new List<Model.Zensazo.tbWebS_CatalogosDefinicoes_Model>();
            }

            // The SELECT ends with "AND (" left open; the loop fills that group and the trim below
            // closes it. Unlike the other two reads, no ORDER BY is added, so SQL Server returns
            // the rows in no guaranteed order.
            string sql = @"   SELECT 
           tbWebS_CatalogosDefinicoes.inFamilia,
          tbWebS_CatalogosDefinicoes.inPeso,
          Familias.teDescricao 'teDescricaoFamilia',
          SubFamilias.teDescricao 'teDescricaoSubFamilia',
          tbWebS_CatalogosDefinicoes.loAtiva1,
          tbWebS_CatalogosDefinicoes.loAtiva2,
          tbWebS_CatalogosDefinicoes.loAtiva3,
          tbWebS_CatalogosDefinicoes.loAtiva4,
          tbWebS_CatalogosDefinicoes.loAtiva5,
          tbWebS_CatalogosDefinicoes.loAtiva6,
          tbWebS_CatalogosDefinicoes.loAtiva7,
          tbWebS_CatalogosDefinicoes.loAtiva8,
          tbWebS_CatalogosDefinicoes.loAtiva9,
          tbWebS_CatalogosDefinicoes.loAtiva10,
          tbWebS_CatalogosDefinicoes.loAtiva11,
          tbWebS_CatalogosDefinicoes.loAtiva12,
          tbWebS_CatalogosDefinicoes.loAtiva13,
          tbWebS_CatalogosDefinicoes.loAtiva14,
          tbWebS_CatalogosDefinicoes.loAtiva15,
          tbWebS_CatalogosDefinicoes.loAtiva16,
          tbWebS_CatalogosDefinicoes.loAtiva17,
          tbWebS_CatalogosDefinicoes.loAtiva18,
          tbWebS_CatalogosDefinicoes.loAtiva19,
          tbWebS_CatalogosDefinicoes.loAtiva20,
          tbWebS_CatalogosDefinicoes.inSubFamilia,
          tbWebS_CatalogosDefinicoes.teCodigo,
          tbWebS_CatalogosDefinicoes.inContador,
          tbWebS_CatalogosDefinicoes.teTitulo1,
          tbWebS_CatalogosDefinicoes.teTitulo2,
          tbWebS_CatalogosDefinicoes.teTitulo3,
          tbWebS_CatalogosDefinicoes.teTitulo4,
          tbWebS_CatalogosDefinicoes.teTitulo5,
          tbWebS_CatalogosDefinicoes.teTitulo6,
          tbWebS_CatalogosDefinicoes.teTitulo7,
          tbWebS_CatalogosDefinicoes.teTitulo8,
          tbWebS_CatalogosDefinicoes.teTitulo9,
          tbWebS_CatalogosDefinicoes.teTitulo10,
          tbWebS_CatalogosDefinicoes.teTitulo11,
          tbWebS_CatalogosDefinicoes.teTitulo12,
          tbWebS_CatalogosDefinicoes.teTitulo13,
          tbWebS_CatalogosDefinicoes.teTitulo14,
          tbWebS_CatalogosDefinicoes.teTitulo15,
          tbWebS_CatalogosDefinicoes.teTitulo16,
          tbWebS_CatalogosDefinicoes.teTitulo17,
          tbWebS_CatalogosDefinicoes.teTitulo18,
          tbWebS_CatalogosDefinicoes.teTitulo19,
          tbWebS_CatalogosDefinicoes.teTitulo20,
          tbWebS_CatalogosDefinicoes.teUtilizador,
          tbWebS_CatalogosDefinicoes.loStd,
          tbWebS_CatalogosDefinicoes.teDescricaoStd,
          tbWebS_CatalogosDefinicoes.loCustoJusto,
          tbWebS_CatalogosDefinicoes.teDescricaoCustoJusto,
          tbWebS_CatalogosDefinicoes.loEbay,
          tbWebS_CatalogosDefinicoes.teDescricaoEbay,
          tbWebS_CatalogosDefinicoes.teDescricaoFrances,
          tbWebS_CatalogosDefinicoes.loMilAnuncios,
          tbWebS_CatalogosDefinicoes.teDescricaoMilAnuncios,
          tbWebS_CatalogosDefinicoes.teDescricaoEspanhol,
          tbWebS_CatalogosDefinicoes.dhData
      FROM tbWebS_CatalogosDefinicoes 
        left join tbFamilias Familias on tbWebS_CatalogosDefinicoes.inFamilia=Familias.inCodigo
        left join tbSubFamilias SubFamilias on tbWebS_CatalogosDefinicoes.inSubFamilia=SubFamilias.inCodigo and tbWebS_CatalogosDefinicoes.inFamilia = SubFamilias.inFamilia
      WHERE tbWebS_CatalogosDefinicoes.inFamilia>0 AND (";

            // Each pair appends its own parenthesised condition followed by OR. For example, (1,2)
            // then (1,3) give "(...inFamilia=1 AND ...inSubFamilia=2 ) OR  (...inFamilia=1 AND
            // ...inSubFamilia=3 ) OR". A pair listed twice only repeats a condition and does not
            // duplicate result rows.
            foreach (Tuple<int, int> tupla in subfamilias)
            {
                sql += string.Format("  (tbWebS_CatalogosDefinicoes.inFamilia={0} AND tbWebS_CatalogosDefinicoes.inSubFamilia={1} ) OR", tupla.Item1, tupla.Item2);
            }
            // sql.Count() is the LINQ count of characters, which equals the string length. Cutting
            // two characters removes the final OR, and " ) " closes the group opened after AND.
            // The example above therefore ends as "...inSubFamilia=3 )  ) ". This relies on every
            // loop fragment ending in exactly "OR".
            sql = sql.Substring(0, sql.Count() - 2) + @" ) ";

            // Rows map one to one into models; an empty result gives an empty list.
            return (from tabela in this.coneccao.GetRegistos(sql).Tables[0].AsEnumerable()
                    select new Model.Zensazo.tbWebS_CatalogosDefinicoes_Model(tabela)).ToList();
        }

        /// <summary>
        /// Class: tbWebS_CatalogosDefinicoes_Dal
        /// Metodo: Adiciona Registo
        /// Data de Criação: 2019-05-07
        /// Observações: Método para adiconar registos na tabela tbWebS_CatalogosDefinicoes
        /// </summary>
        /// <param name="model">Model tbWebS_CatalogosDefinicoes_Model preenchido</param>
        /// <param name="saiMensagem">String de saída de Mensagem OK / ERRO</param>
        /// <returns>true / false</returns>
        public bool AdicionaRegisto(Model.Zensazo.tbWebS_CatalogosDefinicoes_Model model, out string saiMensagem)
        {
            // The column names and the @ placeholders are appended in the same order, 57 of each.
            // Each placeholder must also have an entry with the same name in parametros below, so
            // adding or removing a column means editing all three lists together.
            StringBuilder sql = new StringBuilder();
            sql.Append(" INSERT INTO tbWebS_CatalogosDefinicoes");
            sql.Append(" (");
            sql.Append("           inFamilia");
            sql.Append("          ,inSubFamilia");
            sql.Append("          ,teCodigo");
            sql.Append("          ,inContador");
            sql.Append("          ,inPeso");
            sql.Append("          ,teTitulo1");
            sql.Append(" 		    ,teTitulo2");
            sql.Append(" 		    ,teTitulo3");
            sql.Append(" 		    ,teTitulo4");
            sql.Append(" 		    ,teTitulo5");
            sql.Append(" 		    ,teTitulo6");
            sql.Append(" 		    ,teTitulo7");
            sql.Append(" 		    ,teTitulo8");
            sql.Append(" 		    ,teTitulo9");
            sql.Append(" 		    ,teTitulo10");
            sql.Append("          ,teTitulo11");
            sql.Append(" 		    ,teTitulo12");
            sql.Append(" 		    ,teTitulo13");
            sql.Append(" 		    ,teTitulo14");
            sql.Append(" 		    ,teTitulo15");
            sql.Append(" 		    ,teTitulo16");
            sql.Append(" 		    ,teTitulo17");
            sql.Append(" 		    ,teTitulo18");
            sql.Append(" 		    ,teTitulo19");
            sql.Append(" 		    ,teTitulo20");
            sql.Append("          ,loAtiva1");
            sql.Append(" 		    ,loAtiva2");
            sql.Append(" 		    ,loAtiva3");
            sql.Append(" 		    ,loAtiva4");
            sql.Append(" 		    ,loAtiva5");
            sql.Append(" 		    ,loAtiva6");
            sql.Append(" 		    ,loAtiva7");
            sql.Append(" 		    ,loAtiva8");
            sql.Append(" 		    ,loAtiva9");
            sql.Append(" 		    ,loAtiva10");
            sql.Append("          ,loAtiva11");
            sql.Append(" 		    ,loAtiva12");
            sql.Append(" 		    ,loAtiva13");
            sql.Append(" 		    ,loAtiva14");
            sql.Append(" 		    ,loAtiva15");
            sql.Append(" 		    ,loAtiva16");
            sql.Append(" 		    ,loAtiva17");
            sql.Append(" 		    ,loAtiva18");
            sql.Append(" 		    ,loAtiva19");
            sql.Append(" 		    ,loAtiva20");
            sql.Append(" 		    ,loStd");
            sql.Append(" 		    ,teDescricaoStd");
            sql.Append(" 		    ,loCustoJusto");
            sql.Append(" 		    ,teDescricaoCustoJusto");
            sql.Append(" 		    ,loEbay");
            sql.Append(" 		    ,teDescricaoEbay");
            sql.Append(" 		    ,dhData");
            sql.Append(" 		    ,teUtilizador");
            sql.Append(" 		    ,teDescricaoFrances");
            sql.Append(" 		    ,loMilAnuncios");
            sql.Append(" 		    ,teDescricaoMilAnuncios");
            sql.Append(" 		    ,teDescricaoEspanhol");
            // This parenthesis closes the column list. The VALUES list that follows must keep the
            // same order, because SQL pairs columns and values by position, not by name.
            sql.Append(" )");
            sql.Append(" VALUES");
            sql.Append(" (");
            sql.Append(" 		        @inFamilia");
            sql.Append(" 		       ,@inSubFamilia");
            sql.Append(" 		       ,@teCodigo");
            sql.Append(" 		       ,@inContador");
            sql.Append(" 		       ,@inPeso");
            sql.Append(" 		       ,@teTitulo1");
            sql.Append(" 		       ,@teTitulo2");
            sql.Append(" 		       ,@teTitulo3");
            sql.Append(" 		       ,@teTitulo4");
            sql.Append(" 		       ,@teTitulo5");
            sql.Append(" 		       ,@teTitulo6");
            sql.Append(" 		       ,@teTitulo7");
            sql.Append(" 		       ,@teTitulo8");
            sql.Append(" 		       ,@teTitulo9");
            sql.Append(" 		       ,@teTitulo10");
            sql.Append(" 		       ,@teTitulo11");
            sql.Append(" 		       ,@teTitulo12");
            sql.Append(" 		       ,@teTitulo13");
            sql.Append(" 		       ,@teTitulo14");
            sql.Append(" 		       ,@teTitulo15");
            sql.Append(" 		       ,@teTitulo16");
            sql.Append(" 		       ,@teTitulo17");
            sql.Append(" 		       ,@teTitulo18");
            sql.Append(" 		       ,@teTitulo19");
            sql.Append(" 		       ,@teTitulo20");
            sql.Append(" 		       ,@loAtiva1");
            sql.Append(" 		       ,@loAtiva2");
            sql.Append(" 		       ,@loAtiva3");
            sql.Append(" 		       ,@loAtiva4");
            sql.Append(" 		       ,@loAtiva5");
            sql.Append(" 		       ,@loAtiva6");
            sql.Append(" 		       ,@loAtiva7");
            sql.Append(" 		       ,@loAtiva8");
            sql.Append(" 		       ,@loAtiva9");
            sql.Append(" 		       ,@loAtiva10");
            sql.Append(" 		       ,@loAtiva11");
            sql.Append(" 		       ,@loAtiva12");
            sql.Append(" 		       ,@loAtiva13");
            sql.Append(" 		       ,@loAtiva14");
            sql.Append(" 		       ,@loAtiva15");
            sql.Append(" 		       ,@loAtiva16");
            sql.Append(" 		       ,@loAtiva17");
            sql.Append(" 		       ,@loAtiva18");
            sql.Append(" 		       ,@loAtiva19");
            sql.Append(" 		       ,@loAtiva20");
            sql.Append(" 		       ,@loStd");
            sql.Append(" 		       ,@teDescricaoStd");
            sql.Append(" 		       ,@loCustoJusto");
            sql.Append(" 		       ,@teDescricaoCustoJusto");
            sql.Append(" 		       ,@loEbay");
            sql.Append(" 		       ,@teDescricaoEbay");
            sql.Append(" 		       ,@dhData");
            sql.Append(" 		       ,@teUtilizador");
            sql.Append(" 		       ,@teDescricaoFrances");
            sql.Append(" 		       ,@loMilAnuncios");
            sql.Append(" 		       ,@teDescricaoMilAnuncios");
            sql.Append(" 		       ,@teDescricaoEspanhol");
            sql.Append(" )");
            // The stored procedure call is appended to the same text without a separator. The
            // closing parenthesis of VALUES already ends the INSERT, so the call runs as a second
            // statement of the same batch in the one SetExecuta call.
            sql.Append("EXEC WebTrataCamposNulls 'tbWebS_CatalogosDefinicoes'");

            // Building this list reads every model property before the try below, so a null model
            // throws NullReferenceException out of this method instead of producing a false
            // result.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            // The integer fields inFamilia, inSubFamilia, inContador and inPeso are passed as
            // strings through ToString. The other model values are handed over as they are.
            parametros.Add(new Connection.ParametrosSql("@inFamilia", model.inFamilia.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inSubFamilia", model.inSubFamilia.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teCodigo", model.teCodigo));
            parametros.Add(new Connection.ParametrosSql("@inContador", model.inContador.ToString()));
            parametros.Add(new Connection.ParametrosSql("@inPeso", model.inPeso.ToString()));
            parametros.Add(new Connection.ParametrosSql("@teTitulo1", model.teTitulo1));
            parametros.Add(new Connection.ParametrosSql("@teTitulo2", model.teTitulo2));
            parametros.Add(new Connection.ParametrosSql("@teTitulo3", model.teTitulo3));
            parametros.Add(new Connection.ParametrosSql("@teTitulo4", model.teTitulo4));
            parametros.Add(new Connection.ParametrosSql("@teTitulo5", model.teTitulo5));
            parametros.Add(new Connection.ParametrosSql("@teTitulo6", model.teTitulo6));
            parametros.Add(new Connection.ParametrosSql("@teTitulo7", model.teTitulo7));
            parametros.Add(new Connection.ParametrosSql("@teTitulo8", model.teTitulo8));
            parametros.Add(new Connection.ParametrosSql("@teTitulo9", model.teTitulo9));
            parametros.Add(new Connection.ParametrosSql("@teTitulo10", model.teTitulo10));
            parametros.Add(new Connection.ParametrosSql("@teTitulo11", model.teTitulo11));
            parametros.Add(new Connection.ParametrosSql("@teTitulo12", model.teTitulo12));
            parametros.Add(new Connection.ParametrosSql("@teTitulo13", model.teTitulo13));
            parametros.Add(new Connection.ParametrosSql("@teTitulo14", model.teTitulo14));
            parametros.Add(new Connection.ParametrosSql("@teTitulo15", model.teTitulo15));
            parametros.Add(new Connection.ParametrosSql("@teTitulo16", model.teTitulo16));
            parametros.Add(new Connection.ParametrosSql("@teTitulo17", model.teTitulo17));
            parametros.Add(new Connection.ParametrosSql("@teTitulo18", model.teTitulo18));
            parametros.Add(new Connection.ParametrosSql("@teTitulo19", model.teTitulo19));
            parametros.Add(new Connection.ParametrosSql("@teTitulo20", model.teTitulo20));
            // The twenty flag parameters follow the twenty titles, in the same order as in the
            // column and VALUES lists.
            parametros.Add(new Connection.ParametrosSql("@loAtiva1", model.loAtiva1));
            parametros.Add(new Connection.ParametrosSql("@loAtiva2", model.loAtiva2));
            parametros.Add(new Connection.ParametrosSql("@loAtiva3", model.loAtiva3));
            parametros.Add(new Connection.ParametrosSql("@loAtiva4", model.loAtiva4));
            parametros.Add(new Connection.ParametrosSql("@loAtiva5", model.loAtiva5));
            parametros.Add(new Connection.ParametrosSql("@loAtiva6", model.loAtiva6));
            parametros.Add(new Connection.ParametrosSql("@loAtiva7", model.loAtiva7));
            parametros.Add(new Connection.ParametrosSql("@loAtiva8", model.loAtiva8));
            parametros.Add(new Connection.ParametrosSql("@loAtiva9", model.loAtiva9));
            parametros.Add(new Connection.ParametrosSql("@loAtiva10", model.loAtiva10));
            parametros.Add(new Connection.ParametrosSql("@loAtiva11", model.loAtiva11));
            parametros.Add(new Connection.ParametrosSql("@loAtiva12", model.loAtiva12));
            parametros.Add(new Connection.ParametrosSql("@loAtiva13", model.loAtiva13));
            parametros.Add(new Connection.ParametrosSql("@loAtiva14", model.loAtiva14));
            parametros.Add(new Connection.ParametrosSql("@loAtiva15", model.loAtiva15));
            parametros.Add(new Connection.ParametrosSql("@loAtiva16", model.loAtiva16));
            parametros.Add(new Connection.ParametrosSql("@loAtiva17", model.loAtiva17));
            parametros.Add(new Connection.ParametrosSql("@loAtiva18", model.loAtiva18));
            parametros.Add(new Connection.ParametrosSql("@loAtiva19", model.loAtiva19));
            parametros.Add(new Connection.ParametrosSql("@loAtiva20", model.loAtiva20));
            parametros.Add(new Connection.ParametrosSql("@loStd", model.loStd));
            parametros.Add(new Connection.ParametrosSql("@teDescricaoStd", model.teDescricaoStd));
            parametros.Add(new Connection.ParametrosSql("@loCustoJusto", model.loCustoJusto));
            parametros.Add(new Connection.ParametrosSql("@teDescricaoCustoJusto", model.teDescricaoCustoJusto));
            parametros.Add(new Connection.ParametrosSql("@loEbay", model.loEbay));
            parametros.Add(new Connection.ParametrosSql("@teDescricaoEbay", model.teDescricaoEbay));
            // dhData is passed as it comes from the model. This method does not stamp the current
            // time, so callers set the date themselves.
            parametros.Add(new Connection.ParametrosSql("@dhData", model.dhData));
            parametros.Add(new Connection.ParametrosSql("@teUtilizador", model.teUtilizador));
            parametros.Add(new Connection.ParametrosSql("@teDescricaoFrances", model.teDescricaoFrances));
            parametros.Add(new Connection.ParametrosSql("@loMilAnuncios", model.loMilAnuncios));
            parametros.Add(new Connection.ParametrosSql("@teDescricaoMilAnuncios", model.teDescricaoMilAnuncios));
            parametros.Add(new Connection.ParametrosSql("@teDescricaoEspanhol", model.teDescricaoEspanhol));
            // Only failures raised inside SetExecuta are turned into a false result. Anything
            // thrown while building the SQL or the parameters above reaches the caller as an
            // exception.
            try
            {
                this.coneccao.SetExecuta(sql.ToString(), parametros);
                // "OK" is the success text shared with AtualizaRegisto and AtualizaContador.
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // The exception text follows the "Erro - " prefix, so callers can show it but must
                // test the returned bool to know the outcome.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Class: tbWebS_CatalogosDefinicoes_Dal
        /// Metodo: Atuaizar Registo
        /// Data de Criação: 2019-05-07
        /// Observações: Método para atualizar registos na tabela tbWebS_CatalogosDefinicoes
        /// </summary>
        /// <param name="model">Model tbWebS_CatalogosDefinicoes_Model preenchido</param>
        /// <param name="saiMensagem">String de saída de Mensagem OK / ERRO</param>
        /// <returns>true / false</returns>
        public bool AtualizaRegisto(Model.Zensazo.tbWebS_CatalogosDefinicoes_Model model, out string saiMensagem)
        {
            // The out parameter must be assigned on every path. This value is overwritten on both
            // branches of the try below, so a normal return only ever leaves "OK" or an "Erro - "
            // message.
            saiMensagem = "0";

            // Every column except the key pair is set from the model, so whatever the model holds
            // is written, including default or null values for fields the caller never filled.
            // inFamilia and inSubFamilia appear only in the WHERE, so this method cannot move a
            // definition to another pair.
            StringBuilder sql = new StringBuilder();
			sql.Append("UPDATE tbWebS_CatalogosDefinicoes");
			sql.Append(" SET");
			sql.Append("		     teCodigo = @teCodigo");
			sql.Append("		    ,inContador = @inContador");
			sql.Append("		    ,inPeso = @inPeso");
			sql.Append("		    ,teTitulo1 = @teTitulo1");
			sql.Append("		    ,teTitulo2 = @teTitulo2");
			sql.Append("		    ,teTitulo3 = @teTitulo3");
			sql.Append("		    ,teTitulo4 = @teTitulo4");
			sql.Append("		    ,teTitulo5 = @teTitulo5");
			sql.Append("		    ,teTitulo6 = @teTitulo6");
			sql.Append("		    ,teTitulo7 = @teTitulo7");
			sql.Append("		    ,teTitulo8 = @teTitulo8");
			sql.Append("		    ,teTitulo9 = @teTitulo9");
			sql.Append("		    ,teTitulo10 = @teTitulo10");
			sql.Append("		    ,teTitulo11 = @teTitulo11");
			sql.Append("		    ,teTitulo12 = @teTitulo12");
			sql.Append("		    ,teTitulo13 = @teTitulo13");
			sql.Append("		    ,teTitulo14 = @teTitulo14");
			sql.Append("		    ,teTitulo15 = @teTitulo15");
			sql.Append("		    ,teTitulo16 = @teTitulo16");
			sql.Append("		    ,teTitulo17 = @teTitulo17");
			sql.Append("		    ,teTitulo18 = @teTitulo18");
			sql.Append("		    ,teTitulo19 = @teTitulo19");
			sql.Append("		    ,teTitulo20 = @teTitulo20");
			sql.Append("		    ,loAtiva1 = @loAtiva1");
			sql.Append("		    ,loAtiva2 = @loAtiva2");
			sql.Append("		    ,loAtiva3 = @loAtiva3");
			sql.Append("		    ,loAtiva4 = @loAtiva4");
			sql.Append("		    ,loAtiva5 = @loAtiva5");
			sql.Append("		    ,loAtiva6 = @loAtiva6");
			sql.Append("		    ,loAtiva7 = @loAtiva7");
			sql.Append("		    ,loAtiva8 = @loAtiva8");
			sql.Append("		    ,loAtiva9 = @loAtiva9");
			sql.Append("		    ,loAtiva10 = @loAtiva10");
			sql.Append("		    ,loAtiva11 = @loAtiva11");
			sql.Append("		    ,loAtiva12 = @loAtiva12");
			sql.Append("		    ,loAtiva13 = @loAtiva13");
			sql.Append("		    ,loAtiva14 = @loAtiva14");
			sql.Append("		    ,loAtiva15 = @loAtiva15");
			sql.Append("		    ,loAtiva16 = @loAtiva16");
			sql.Append("		    ,loAtiva17 = @loAtiva17");
			sql.Append("		    ,loAtiva18 = @loAtiva18");
			sql.Append("		    ,loAtiva19 = @loAtiva19");
			sql.Append("		    ,loAtiva20 = @loAtiva20");
			sql.Append("		    ,loStd = @loStd");
			sql.Append("		    ,teDescricaoStd = @teDescricaoStd");
			sql.Append("		    ,loCustoJusto = @loCustoJusto");
			sql.Append("		    ,teDescricaoCustoJusto = @teDescricaoCustoJusto");
			sql.Append("		    ,loEbay = @loEbay");
			sql.Append("		    ,teDescricaoEbay = @teDescricaoEbay");
			sql.Append("		    ,dhData = @dhData");
			sql.Append("		    ,teUtilizador = @teUtilizador");
            sql.Append("		    ,teDescricaoFrances = @teDescricaoFrances");
            sql.Append("		    ,loMilAnuncios = @loMilAnuncios");
            sql.Append("		    ,teDescricaoMilAnuncios = @teDescricaoMilAnuncios");
            sql.Append("		    ,teDescricaoEspanhol = @teDescricaoEspanhol");
            // The WHERE updates every row with the given family and subfamily. If none match, the
            // UPDATE affects no rows, which SQL Server does not treat as an error. Unlike
            // AdicionaRegisto, no WebTrataCamposNulls call is appended here.
            sql.Append(" WHERE");
			sql.Append("		     inFamilia = @inFamilia ");
			sql.Append(" AND");
			sql.Append("		     inSubFamilia = @inSubFamilia ");

            // The parameter list mirrors AdicionaRegisto, with one entry per placeholder,
            // including the two key values used only by the WHERE. As there, reading the model
            // properties happens outside the try.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();

			// The key values are passed as strings through ToString, as in AdicionaRegisto.
			parametros.Add(new Connection.ParametrosSql("@inFamilia", model.inFamilia.ToString()));
			parametros.Add(new Connection.ParametrosSql("@inSubFamilia", model.inSubFamilia.ToString()));
			parametros.Add(new Connection.ParametrosSql("@teCodigo", model.teCodigo));
			parametros.Add(new Connection.ParametrosSql("@inContador", model.inContador.ToString()));
			parametros.Add(new Connection.ParametrosSql("@inPeso", model.inPeso.ToString()));
			parametros.Add(new Connection.ParametrosSql("@teTitulo1", model.teTitulo1));
			parametros.Add(new Connection.ParametrosSql("@teTitulo2", model.teTitulo2));
			parametros.Add(new Connection.ParametrosSql("@teTitulo3", model.teTitulo3));
			parametros.Add(new Connection.ParametrosSql("@teTitulo4", model.teTitulo4));
			parametros.Add(new Connection.ParametrosSql("@teTitulo5", model.teTitulo5));
			parametros.Add(new Connection.ParametrosSql("@teTitulo6", model.teTitulo6));
			parametros.Add(new Connection.ParametrosSql("@teTitulo7", model.teTitulo7));
			parametros.Add(new Connection.ParametrosSql("@teTitulo8", model.teTitulo8));
			parametros.Add(new Connection.ParametrosSql("@teTitulo9", model.teTitulo9));
			parametros.Add(new Connection.ParametrosSql("@teTitulo10", model.teTitulo10));
			parametros.Add(new Connection.ParametrosSql("@teTitulo11", model.teTitulo11));
			parametros.Add(new Connection.ParametrosSql("@teTitulo12", model.teTitulo12));
			parametros.Add(new Connection.ParametrosSql("@teTitulo13", model.teTitulo13));
			parametros.Add(new Connection.ParametrosSql("@teTitulo14", model.teTitulo14));
			parametros.Add(new Connection.ParametrosSql("@teTitulo15", model.teTitulo15));
			parametros.Add(new Connection.ParametrosSql("@teTitulo16", model.teTitulo16));
			parametros.Add(new Connection.ParametrosSql("@teTitulo17", model.teTitulo17));
			parametros.Add(new Connection.ParametrosSql("@teTitulo18", model.teTitulo18));
			parametros.Add(new Connection.ParametrosSql("@teTitulo19", model.teTitulo19));
			parametros.Add(new Connection.ParametrosSql("@teTitulo20", model.teTitulo20));
			parametros.Add(new Connection.ParametrosSql("@loAtiva1", model.loAtiva1));
			parametros.Add(new Connection.ParametrosSql("@loAtiva2", model.loAtiva2));
			parametros.Add(new Connection.ParametrosSql("@loAtiva3", model.loAtiva3));
			parametros.Add(new Connection.ParametrosSql("@loAtiva4", model.loAtiva4));
			parametros.Add(new Connection.ParametrosSql("@loAtiva5", model.loAtiva5));
			parametros.Add(new Connection.ParametrosSql("@loAtiva6", model.loAtiva6));
			parametros.Add(new Connection.ParametrosSql("@loAtiva7", model.loAtiva7));
			parametros.Add(new Connection.ParametrosSql("@loAtiva8", model.loAtiva8));
			parametros.Add(new Connection.ParametrosSql("@loAtiva9", model.loAtiva9));
			parametros.Add(new Connection.ParametrosSql("@loAtiva10", model.loAtiva10));
			parametros.Add(new Connection.ParametrosSql("@loAtiva11", model.loAtiva11));
			parametros.Add(new Connection.ParametrosSql("@loAtiva12", model.loAtiva12));
			parametros.Add(new Connection.ParametrosSql("@loAtiva13", model.loAtiva13));
			parametros.Add(new Connection.ParametrosSql("@loAtiva14", model.loAtiva14));
			parametros.Add(new Connection.ParametrosSql("@loAtiva15", model.loAtiva15));
			parametros.Add(new Connection.ParametrosSql("@loAtiva16", model.loAtiva16));
			parametros.Add(new Connection.ParametrosSql("@loAtiva17", model.loAtiva17));
			parametros.Add(new Connection.ParametrosSql("@loAtiva18", model.loAtiva18));
			parametros.Add(new Connection.ParametrosSql("@loAtiva19", model.loAtiva19));
			parametros.Add(new Connection.ParametrosSql("@loAtiva20", model.loAtiva20));
			parametros.Add(new Connection.ParametrosSql("@loStd", model.loStd));
			parametros.Add(new Connection.ParametrosSql("@teDescricaoStd", model.teDescricaoStd));
			parametros.Add(new Connection.ParametrosSql("@loCustoJusto", model.loCustoJusto));
			parametros.Add(new Connection.ParametrosSql("@teDescricaoCustoJusto", model.teDescricaoCustoJusto));
			parametros.Add(new Connection.ParametrosSql("@loEbay", model.loEbay));
			parametros.Add(new Connection.ParametrosSql("@teDescricaoEbay", model.teDescricaoEbay));
			parametros.Add(new Connection.ParametrosSql("@dhData", model.dhData));
			parametros.Add(new Connection.ParametrosSql("@teUtilizador", model.teUtilizador));
			parametros.Add(new Connection.ParametrosSql("@teDescricaoFrances", model.teDescricaoFrances));
			parametros.Add(new Connection.ParametrosSql("@loMilAnuncios", model.loMilAnuncios));
			parametros.Add(new Connection.ParametrosSql("@teDescricaoMilAnuncios", model.teDescricaoMilAnuncios));
			parametros.Add(new Connection.ParametrosSql("@teDescricaoEspanhol", model.teDescricaoEspanhol));
			// As in AdicionaRegisto, only exceptions from SetExecuta are caught and reported.
			try
            {
                this.coneccao.SetExecuta(sql.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // Error text format matches the other write methods: "Erro - " followed by the
                // exception message.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }


        }


        /// <summary>
        /// Raises inContador by one for the given pair inside the UPDATE itself. The read and the
        /// write therefore happen in one statement on the server rather than as a read in C#
        /// followed by a write. For example, a counter at 41 becomes 42.
        /// </summary>
        public bool AtualizaContador(int inFamilia, int inSubFamilia, out string saiMensagem)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE tbWebS_CatalogosDefinicoes");
            sql.Append(" SET");
            // If inContador is NULL, NULL+1 is also NULL in SQL, so such a row stays NULL instead
            // of becoming 1.
            sql.Append("		    inContador = (inContador+1)");
            sql.Append(" WHERE");
            // The two ints are formatted into the text, for example inFamilia 2 and inSubFamilia 9
            // give "inFamilia = 2 AND inSubFamilia = 9". When no row has that pair, nothing is
            // incremented.
            sql.Append(string.Format("		     inFamilia = {0} ", inFamilia));
            sql.Append(" AND");
            sql.Append(string.Format("		     inSubFamilia = {0} ", inSubFamilia));
            try
            {
                // Uses the overload of SetExecuta without a parameter list, since the values are
                // already in the text.
                this.coneccao.SetExecuta(sql.ToString());
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // A failed increment leaves the counter unchanged, and the caller sees false with
                // the exception message.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Class: tbWebS_CatalogosDefinicoes_Dal
        /// Metodo: Apaga um registo na tabela.
        /// Data de Criação: 2019-05-07
        /// Observações: Método para apagar registos na tabela tbWebS_CatalogosDefinicoes
        /// </summary>
        /// <param name="inFamilia">Inteiro com o inFamilia</param>
        /// <param name="inSubFamilia">Inteiro com o inSubFamilia</param>
        /// <param name="saiMensagem">String de saída de Mensagem OK / ERRO</param>
        /// <returns>true / false</returns>
        public bool ApagaRegisto(int inFamilia, int inSubFamilia, out string saiMensagem)
        {

			// Deletes every row with the given family and subfamily. Unlike AtualizaContador, the
			// values travel as named parameters rather than being formatted into the text.
			string sql = "DELETE FROM tbWebS_CatalogosDefinicoes WHERE inFamilia = @inFamilia AND inSubFamilia = @inSubFamilia";

            // The ints are handed to ParametrosSql directly, without the ToString conversion the
            // other writers apply.
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>() {
                new Connection.ParametrosSql("@inFamilia", inFamilia),
                new Connection.ParametrosSql("@inSubFamilia", inSubFamilia) };

            try
            {
                this.coneccao.SetExecuta(sql, parametros);
                // The success text here differs from the "OK" of the other write methods. A caller
                // that compares the message against "OK" would treat a successful delete as
                // something else, so the returned bool is the value to test.
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch (Exception ex)
            {
                // Deleting a pair that does not exist raises no SQL error, so false and this
                // message come only from an exception thrown by SetExecuta.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        #endregion
    }
}
