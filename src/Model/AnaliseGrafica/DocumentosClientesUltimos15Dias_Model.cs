using System;
using System.Data;

namespace Model.AnaliseGrafica
{
    public class DocumentosClientesUltimos15Dias_Model
    {
        #region Propriedades
        #endregion

        #region Construtores
        public DocumentosClientesUltimos15Dias_Model()
        {
        }

        public DocumentosClientesUltimos15Dias_Model(DataRow linha)
        {
        }
        #endregion
    }
}
