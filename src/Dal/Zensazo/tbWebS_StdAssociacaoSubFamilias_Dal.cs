/*
 * Reads, adds and deletes rows of tbWebS_StdAssociacaoSubFamilias, each tying a local family and
 * sub-family pair (inFamilia, inSubFamilia) to a standard sub-family (inSubFamiliaStd), together
 * with a date and a user. The read methods build their SQL inline with the integer filters written
 * into the text, join the standard and local family tables for descriptions, and map each row to a
 * tbWebS_StdAssociacaoSubFamilias_Model. Writes use bound parameters through the class's own
 * Connection and report their outcome as a bool plus an out message.
 */
namespace Dal.Zensazo
{
    using static Dal.Connection;
    using Model.Zensazo;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Web;

    public class tbWebS_StdAssociacaoSubFamilias_Dal
    {
        private Connection coneccao;

        public tbWebS_StdAssociacaoSubFamilias_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        internal String QueryPrincipal(String ficheiro)
        {
            StringBuilder str = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);
            str.Append(reader.ReadToEnd());
            reader.Close();

            return str.ToString();
        }

        /// <summary>
        /// Finds the link for one exact family and sub-family pair. The query has no ORDER BY, so
        /// if several rows share the pair only the first row returned is kept; no match gives null.
        /// </summary>
        public tbWebS_StdAssociacaoSubFamilias_Model DevolveRegisto(int inFamilia, int inSubFamilia)
        {
            // Left joins keep the link row even when a referenced family or standard row is
            // missing, leaving that description null. The sub-family join matches on both code and
            // family, so a sub-family code is looked up only within its own family.
            string sql = "select tbWebS_StdAssociacaoSubFamilias.inSubFamiliaStd," + 
            "            FamiliasStd.teDescricao 'teDescricaoFamiliaStd', " + 
            "            SubFamiliasStd.teDescricao 'teDescricaoSubFamiliaStd', " + 
            "            Familias.teDescricao 'teDescricaoFamilia', " + 
            "            SubFamilias.teDescricao 'teDescricaoSubFamilia', " + 
            "            tbWebS_StdAssociacaoSubFamilias.inFamilia, " + 
            "            tbWebS_StdAssociacaoSubFamilias.inSubFamilia, " + 
            "            tbWebS_StdAssociacaoSubFamilias.dhData, " + 
            "            tbWebS_StdAssociacaoSubFamilias.teUtilizador " + 
            "    from tbWebS_StdAssociacaoSubFamilias " + 
            "       left join tbWebS_SubFamiliasStd SubFamiliasStd on tbWebS_StdAssociacaoSubFamilias.inSubFamiliaStd=SubFamiliasStd.inCodigo  " + 
            "        left join tbWebS_FamiliasStd FamiliasStd on SubFamiliasStd.inFamiliaStd=FamiliasStd.inCodigo " + 
            "        left join tbFamilias Familias on tbWebS_StdAssociacaoSubFamilias.inFamilia=Familias.inCodigo " + 
            "        left join tbSubFamilias SubFamilias on tbWebS_StdAssociacaoSubFamilias.inSubFamilia=SubFamilias.inCodigo and tbWebS_StdAssociacaoSubFamilias.inFamilia = SubFamilias.inFamilia " +
            $"   where tbWebS_StdAssociacaoSubFamilias.inFamilia={inFamilia} AND tbWebS_StdAssociacaoSubFamilias.inSubFamilia={inSubFamilia}";
            
            var registos = coneccao.GetRegistos(sql);
            
            return registos.Tables[0].AsEnumerable().Select(
                tabela => new tbWebS_StdAssociacaoSubFamilias_Model(tabela)).FirstOrDefault();

        }


        public List<tbWebS_StdAssociacaoSubFamilias_Model> DevolveRegistos(int inSubFamiliaStd, int inFamilia, int inSubFamilia)
        {
            // The base condition already drops rows whose family or sub-family is zero or less,
            // and each positive argument below adds one equality; for example (0, 3, 0) returns
            // every link of family 3.
            string sql = "select tbWebS_StdAssociacaoSubFamilias.inSubFamiliaStd," +
            "            FamiliasStd.teDescricao 'teDescricaoFamiliaStd', " +
            "            SubFamiliasStd.teDescricao 'teDescricaoSubFamiliaStd', " +
            "            Familias.teDescricao 'teDescricaoFamilia', " +
            "            SubFamilias.teDescricao 'teDescricaoSubFamilia', " +
            "            tbWebS_StdAssociacaoSubFamilias.inFamilia, " +
            "            tbWebS_StdAssociacaoSubFamilias.inSubFamilia, " +
            "            tbWebS_StdAssociacaoSubFamilias.dhData, " +
            "            tbWebS_StdAssociacaoSubFamilias.teUtilizador " +
            "    from tbWebS_StdAssociacaoSubFamilias " +
            "       left join tbWebS_SubFamiliasStd SubFamiliasStd on tbWebS_StdAssociacaoSubFamilias.inSubFamiliaStd=SubFamiliasStd.inCodigo  " +
            "        left join tbWebS_FamiliasStd FamiliasStd on SubFamiliasStd.inFamiliaStd=FamiliasStd.inCodigo " +
            "        left join tbFamilias Familias on tbWebS_StdAssociacaoSubFamilias.inFamilia=Familias.inCodigo " +
            "        left join tbSubFamilias SubFamilias on tbWebS_StdAssociacaoSubFamilias.inSubFamilia=SubFamilias.inCodigo and tbWebS_StdAssociacaoSubFamilias.inFamilia = SubFamilias.inFamilia " +
            "   where tbWebS_StdAssociacaoSubFamilias.inFamilia>0 AND tbWebS_StdAssociacaoSubFamilias.inSubFamilia>0 ";

            if (inSubFamiliaStd > 0)
            {
                sql = sql + $" AND tbWebS_StdAssociacaoSubFamilias.inSubFamiliaStd = {inSubFamiliaStd} ";
            }
            if (inFamilia > 0)
            {
                sql = sql + $" AND tbWebS_StdAssociacaoSubFamilias.inFamilia = {inFamilia} ";
            }
            if (inSubFamilia > 0)
            {
                sql = sql + $" AND tbWebS_StdAssociacaoSubFamilias.inSubFamilia = {inSubFamilia} ";
            }

            // No ORDER BY is appended, so the list comes back in whatever order the server
            // returns.
            var registos = coneccao.GetRegistos(sql);

            return registos.Tables[0].AsEnumerable().Select(
                tabela => new tbWebS_StdAssociacaoSubFamilias_Model(tabela)).ToList();
        }

        /// <summary>
        /// Inserts one link built from the model's three keys, date and user.
        /// </summary>
        public bool AdicionaRegisto(tbWebS_StdAssociacaoSubFamilias_Model model, out string saiMensagem)
        {

            StringBuilder str = new StringBuilder();
            str.Append(" INSERT INTO tbWebS_StdAssociacaoSubFamilias");
            str.Append(" (");
            str.Append("          inSubFamiliaStd");
            str.Append("          ,inFamilia");
            str.Append(" 		    ,inSubFamilia");
            str.Append(" 		    ,dhData");
            str.Append(" 		    ,teUtilizador");
            str.Append(" )");
            str.Append(" VALUES");
            str.Append(" (");
            str.Append(" 		        @inSubFamiliaStd");
            str.Append(" 		       ,@inFamilia");
            str.Append(" 		       ,@inSubFamilia");
            str.Append(" 		       ,@dhData");
            str.Append(" 		       ,@teUtilizador");
            str.Append(" )");

            // WebTrataCamposNulls runs in the same batch right after the insert, with the table
            // name as its argument, so an error from either statement lands in the same catch.
            str.Append("EXEC WebTrataCamposNulls 'tbWebS_StdAssociacaoSubFamilias'");

            List<ParametrosSql> parametros = new List<ParametrosSql>();

            // The key fields are bound as strings, so conversion to the column types happens in
            // the database.
            parametros.Add(new ParametrosSql("@inSubFamiliaStd", model.inSubFamiliaStd.ToString()));
            parametros.Add(new ParametrosSql("@inFamilia", model.inFamilia.ToString()));
            parametros.Add(new ParametrosSql("@inSubFamilia", model.inSubFamilia.ToString()));
            parametros.Add(new ParametrosSql("@dhData", model.dhData));
            parametros.Add(new ParametrosSql("@teUtilizador", model.teUtilizador));

            try
            {
                coneccao.SetExecuta(str.ToString(), parametros);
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
        /// Deletes by the full key triple, so only a link matching all three values is removed. The
        /// success message depends only on SetExecuta not throwing, not on a row having been found.
        /// </summary>
        public bool ApagaRegisto(int inSubFamiliaStd, int inFamilia, int inSubFamilia, out string saiMensagem)
        {

            string sql = "DELETE FROM tbWebS_StdAssociacaoSubFamilias WHERE inSubFamiliaStd = @inSubFamiliaStd AND inFamilia = @inFamilia AND inSubFamilia = @inSubFamilia";

            List<ParametrosSql> parametros = new List<ParametrosSql>(new[]{
                new ParametrosSql("@inSubFamiliaStd", inSubFamiliaStd),
                new ParametrosSql("@inFamilia",  inFamilia),
                new ParametrosSql("@inSubFamilia", inSubFamilia)
            }
            );

            try
            {
                coneccao.SetExecuta(sql, parametros);
                saiMensagem = "Registo apagado com sucesso!";
                return true;
            }
            catch(Exception ex)
            {

                saiMensagem = "Erro - " + ex.Message;
                return false;
                
            }

              
        }
    }

}
