/*
 * Holds one ordering result: reference, brand id and position. IdMarca and Ordem are parsed
 * without a DBNull check, so both columns must be non-null integers or construction throws
 * FormatException.
 */
using System;
using System.Data;

namespace Model.Tecdoc
{
    public class OrdenacaoProdutosResponse
    {
        #region Propriedades
        public string Referencia { get; set; }
        public int IdMarca { get; set; }
        public int Ordem { get; set; }
        #endregion

        #region Construtores
        public OrdenacaoProdutosResponse(DataRow linha)
        {
            Referencia = linha["Referencia"].ToString();
            IdMarca = int.Parse(linha["IdMarca"].ToString());
            Ordem = int.Parse(linha["Ordem"].ToString());
        }
        #endregion
    }
}
