/*
 * Carries a reference and brand id as ordering input, starting as an empty string and 0 so no
 * property begins null.
 */
using System;
using System.Data;

namespace Model.Tecdoc
{
    public class OrdenacaoProdutosRequest
    {
        #region Propriedades
        public string Referencia { get; set; }
        public int IdMarca { get; set; }
        #endregion

        #region Construtores
        public OrdenacaoProdutosRequest()
        {
            Referencia = "";
            IdMarca = 0;
        }
        #endregion
    }
}
