/*
 * Plain holder for an entity's points on one document: entity number and name, Pontos_Codigo,
 * document text, date, value, and three decimal point counts. The constructor zeroes all numbers,
 * empties the strings and sets Data to 1 January 1980.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class PontosModel
    {
        #region Propriedades
        public int Entidade { get; set; }
        public string Nome { get; set; }
        public int Pontos_Codigo { get; set; }
        public string Documento { get; set; }
        public DateTime Data { get; set; }
        public decimal Valor { get; set; }
        public decimal PontosDocumento { get; set; }
        public decimal PontosUsados { get; set; }
        /// <summary>
        /// Pontos is stored as given. Nothing here derives it from PontosDocumento minus
        /// PontosUsados.
        /// </summary>
        public decimal Pontos { get; set; }
        #endregion

        #region Construtores
        public PontosModel()
        {
            Entidade = 0;
            Nome = "";
            Pontos_Codigo = 0;
            Documento = "";
            Data = DateTime.Parse("1980-01-01");
            Valor = 0;
            PontosDocumento = 0;
            PontosUsados = 0;
            Pontos = 0;
        }
        #endregion
    }
}
