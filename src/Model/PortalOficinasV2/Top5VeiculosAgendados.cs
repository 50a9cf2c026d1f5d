/*
 * Pairs a Matricula with a Data. The constructor starts them at an empty string and 1 January
 * 1980.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class Top5VeiculosAgendados
    {
        #region Propriedades
        public string Matricula { get; set; }
        public DateTime Data { get; set; }
        #endregion

        #region Construtores
        public Top5VeiculosAgendados()
        {
            Matricula = "";
            Data = DateTime.Parse("1980-01-01");
        }
        #endregion
    }
}
