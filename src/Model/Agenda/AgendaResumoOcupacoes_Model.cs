/*
 * Groups the occupancy rates of one day; the parameterless constructor sets Dia to a fixed early
 * date parsed from text, not DateTime.MinValue, and starts with an empty, non-null list for
 * callers to fill.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Model.Agenda
{
    public class AgendaResumoOcupacoes_Model
    {
        #region Propriedades
        public DateTime Dia { get; set; }
        public List<AgendaTaxaOcupacao_Model> TaxasOcupacao { get; set; }
        #endregion

        #region Construtores
        public AgendaResumoOcupacoes_Model()
        {
            Dia = DateTime.Parse("1980-01-01");
            TaxasOcupacao = new List<AgendaTaxaOcupacao_Model>();
        }
        #endregion
    }
}
