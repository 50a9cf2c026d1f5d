/*
 * Holds four integer codes, a path text, a creation date and an operator number, built from
 * defaults or from every column of a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbViaturas_Imagens_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inViatura_Marca { get; set; }
        public int inViatura_Modelo { get; set; }
        public int inViatura_Modelo_Serie { get; set; }
        public string teCaminho_Imagem { get; set; }
        public DateTime dhData_Criacao { get; set; }
        public int byOperador { get; set; }
        #endregion

        #region Construtores
        public tbViaturas_Imagens_Model()
        {
            inCodigo = 0;
            inViatura_Marca = 0;
            inViatura_Modelo = 0;
            inViatura_Modelo_Serie = 0;
            teCaminho_Imagem = "";
            dhData_Criacao = DateTime.Parse("1980-01-01");
            byOperador = 0;
        }

        /// <summary>
        /// Unlike row constructors that check each column, this one reads all seven directly: an
        /// absent column throws ArgumentException and a NULL numeric or date value throws
        /// FormatException.
        /// </summary>
        public tbViaturas_Imagens_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inViatura_Marca = int.Parse(linha["inViatura_Marca"].ToString());
            inViatura_Modelo = int.Parse(linha["inViatura_Modelo"].ToString());
            inViatura_Modelo_Serie = int.Parse(linha["inViatura_Modelo_Serie"].ToString());
            teCaminho_Imagem = linha["teCaminho_Imagem"].ToString();
            // The date is rendered to text and parsed back with the current culture both times, so
            // the round trip keeps the value to the second but drops any fraction.
            dhData_Criacao = DateTime.Parse(linha["dhData_Criacao"].ToString());
            byOperador = int.Parse(linha["byOperador"].ToString());
        }
        #endregion
    }
}
