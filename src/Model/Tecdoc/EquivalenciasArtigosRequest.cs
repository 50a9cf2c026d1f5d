/*
 * Pairs a reference text with a brand id as lookup input; the constructor sets them to an empty
 * string and 0 so neither starts null.
 */
using System;
using System.Data;

namespace Model.Tecdoc
{
    public class EquivalenciasArtigosRequest
    {
        #region Propriedades
        public string Referencia { get; set; }
        public int IdMarca { get; set; }
        #endregion

        #region Construtores
        public EquivalenciasArtigosRequest()
        {
            Referencia = "";
            IdMarca = 0;
        }
        #endregion
    }
}
