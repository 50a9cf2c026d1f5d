/*
 * Holds a single Ficheiro string. The constructor starts it as an empty string rather than null.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class PromocaoConteudoModel
    {
        #region Propriedades
        public string Ficheiro { get; set; }
        #endregion

        #region Construtores
        public PromocaoConteudoModel()
        {
            Ficheiro = "";
        }
        #endregion
    }
}
