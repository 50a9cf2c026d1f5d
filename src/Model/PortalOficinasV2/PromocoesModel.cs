/*
 * Plain holder with an id, a title, a description and a start and end date. The constructor gives
 * each of these an empty or zero value.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class PromocoesModel
    {
        #region Propriedades
        public int Id { get; set; }
        public string Titulo { get; set; }
        public string Descricao { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        #endregion

        #region Construtores
        public PromocoesModel()
        {
            Id = 0;
            Titulo = "";
            Descricao = "";
            // DataInicio and DataFim both start at 1 January 1980, so a new instance has a
            // zero-length range.
            DataInicio = DateTime.Parse("1980-01-01");
            DataFim = DateTime.Parse("1980-01-01");
        }
        #endregion
    }
}
