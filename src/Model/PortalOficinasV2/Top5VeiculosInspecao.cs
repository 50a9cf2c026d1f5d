/*
 * Holds a Matricula, a DataInspecao and an int Proprietario. The constructor starts them at an
 * empty string, 1 January 1980 and 0.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class Top5VeiculosInspecao
    {
        #region Propriedades
        public string Matricula { get; set; }
        public DateTime DataInspecao { get; set; }
        public int Proprietario { get; set; }
        #endregion

        #region Construtores
        public Top5VeiculosInspecao()
        {
            Matricula = "";
            DataInspecao = DateTime.Parse("1980-01-01");
            Proprietario = 0;
        }
        #endregion
    }
}
