/*
 * Holds two strings, Ficheiro and Nome. The constructor starts both as empty strings rather than
 * null.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class CadastroFicheiroModel
    {
        #region Propriedades
        public string Ficheiro { get; set; }
        public string Nome { get; set; }
        #endregion

        #region Construtores
        public CadastroFicheiroModel()
        {
            Ficheiro = "";
            Nome = "";
        }
        #endregion
    }
}
