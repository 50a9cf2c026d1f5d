/*
 * Holds one record of entity, brand, category, family, subfamily and article-group codes, a name,
 * purchase and quantity totals with their maximums, a start and end date and a return percentage,
 * all as plain settable properties. An instance is built either with defaults or from a DataRow
 * whose column names equal the property names. Nothing here checks that dhData_Inicio precedes
 * dhData_Fim or that a total stays under its maximum, so callers that need those rules must
 * enforce them.
 */
using System;
using System.Data;

namespace Model.Gestoc
{
    public class tbRapel_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teEntidade_Tipo { get; set; }
        public int inEntidade { get; set; }
        public int inMarca { get; set; }
        public string teCategoria { get; set; }
        public int inFamilia { get; set; }
        public int inSubFamilia { get; set; }
        public int inArtigo_Grupo { get; set; }
        public string teNome { get; set; }
        public decimal moTotal_Compras { get; set; }
        public decimal moTotal_Quantidade { get; set; }
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public decimal moPercentagem_Devolucao { get; set; }
        public decimal moTotal_Compras_Maximo { get; set; }
        public decimal moTotal_Quantidade_Maximo { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Strings start empty rather than null, numbers at zero, and both dates at a fixed date
        /// parsed from an ISO-format literal, so a fresh instance never holds DateTime.MinValue.
        /// </summary>
        public tbRapel_Model()
        {
            inCodigo = 0;
            teEntidade_Tipo = "";
            inEntidade = 0;
            inMarca = 0;
            teCategoria = "";
            inFamilia = 0;
            inSubFamilia = 0;
            inArtigo_Grupo = 0;
            teNome = "";
            moTotal_Compras = 0;
            moTotal_Quantidade = 0;
            dhData_Inicio = DateTime.Parse("1980-01-01");
            dhData_Fim = DateTime.Parse("1980-01-01");
            moPercentagem_Devolucao = 0;
            moTotal_Compras_Maximo = 0;
            moTotal_Quantidade_Maximo = 0;
        }

        /// <summary>
        /// Each column is looked up by name, so a missing one throws ArgumentException. A DBNull in
        /// any integer, decimal or date column makes Convert throw InvalidCastException, while the
        /// three text columns turn DBNull into an empty string.
        /// </summary>
        public tbRapel_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teEntidade_Tipo = linha["teEntidade_Tipo"].ToString();
            inEntidade = Convert.ToInt32(linha["inEntidade"]);
            inMarca = Convert.ToInt32(linha["inMarca"]);
            teCategoria = linha["teCategoria"].ToString();
            inFamilia = Convert.ToInt32(linha["inFamilia"]);
            inSubFamilia = Convert.ToInt32(linha["inSubFamilia"]);
            inArtigo_Grupo = Convert.ToInt32(linha["inArtigo_Grupo"]);
            teNome = linha["teNome"].ToString();
            moTotal_Compras = Convert.ToDecimal(linha["moTotal_Compras"]);
            moTotal_Quantidade = Convert.ToDecimal(linha["moTotal_Quantidade"]);
            dhData_Inicio = Convert.ToDateTime(linha["dhData_Inicio"]);
            dhData_Fim = Convert.ToDateTime(linha["dhData_Fim"]);
            moPercentagem_Devolucao = Convert.ToDecimal(linha["moPercentagem_Devolucao"]);
            moTotal_Compras_Maximo = Convert.ToDecimal(linha["moTotal_Compras_Maximo"]);
            moTotal_Quantidade_Maximo = Convert.ToDecimal(linha["moTotal_Quantidade_Maximo"]);
        }
        #endregion
    }
}
