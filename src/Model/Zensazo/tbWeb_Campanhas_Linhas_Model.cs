/*
 * Holds one campaign line: the campaign and article codes; value, discount and quantity as
 * decimals; and creation and change stamps. It is filled blank or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Campanhas_Linhas_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public int inCampanha { get; set; }
        public int inArtigo { get; set; }
        public decimal moValor { get; set; }
        public decimal moDesconto { get; set; }
        /// <summary>
        /// nuQuantidade is a decimal, so fractional quantities such as 1.5 are kept, unlike the
        /// integer code fields.
        /// </summary>
        public decimal nuQuantidade { get; set; }
        public DateTime dhData_Criacao { get; set; }
        public int byOperador { get; set; }
        public DateTime dhData_Alteracao { get; set; }
        public int byOperador_Alteracao { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// A new line starts with its creation and change dates set to the same parsed date and
        /// both operators set to 0.
        /// </summary>
        public tbWeb_Campanhas_Linhas_Model()
        {
            inRegisto = 0;
            inCampanha = 0;
            inArtigo = 0;
            moValor = 0;
            moDesconto = 0;
            nuQuantidade = 0;
            dhData_Criacao = DateTime.Parse("1980-01-01");
            byOperador = 0;
            dhData_Alteracao = DateTime.Parse("1980-01-01");
            byOperador_Alteracao = 0;
            Total = 0;
        }

        public tbWeb_Campanhas_Linhas_Model(DataRow linha)
        {
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            inCampanha = int.Parse(linha["inCampanha"].ToString());
            inArtigo = int.Parse(linha["inArtigo"].ToString());
            // moValor and moDesconto are copied separately, and nothing here applies the discount
            // to the value.
            moValor = decimal.Parse(linha["moValor"].ToString());
            moDesconto = decimal.Parse(linha["moDesconto"].ToString());
            nuQuantidade = decimal.Parse(linha["nuQuantidade"].ToString());
            dhData_Criacao = DateTime.Parse(linha["dhData_Criacao"].ToString());
            byOperador = int.Parse(linha["byOperador"].ToString());
            // The change date and change operator must be present and valid in the row even for
            // lines never changed, because DBNull makes both parse calls throw.
            dhData_Alteracao = DateTime.Parse(linha["dhData_Alteracao"].ToString());
            byOperador_Alteracao = int.Parse(linha["byOperador_Alteracao"].ToString());
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
