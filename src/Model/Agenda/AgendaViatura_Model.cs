/*
 * Holds one vehicle's plate, make, model and mileage, read from a DataRow; the mileage is kept as
 * text, so it is neither validated nor converted.
 */
using System;
using System.Data;

namespace Model.Agenda
{
    public class AgendaViatura_Model
    {
        #region Propriedades
        public string Matricula { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string Quilometros { get; set; }
        public bool AutorizoTransmissaoDados { get; set; }
        #endregion

        #region Construtores
        public AgendaViatura_Model(DataRow linha)
        {
            Matricula = linha["Matricula"].ToString();
            Marca = linha["Marca"].ToString();
            Modelo = linha["Modelo"].ToString();
            Quilometros = linha["Quilometros"].ToString();
            // A NULL authorisation flag reads as false, so a vehicle with no stored answer counts
            // as not authorised.
            AutorizoTransmissaoDados = linha["AutorizoTransmissaoDados"] is DBNull ? false : Convert.ToBoolean(linha["AutorizoTransmissaoDados"]);
        }
        #endregion
    }
}
