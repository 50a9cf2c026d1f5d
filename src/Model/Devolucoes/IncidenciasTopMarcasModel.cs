/*
 * Pairs a make id and description with its incidence count, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class IncidenciasTopMarcasModel
    {
        #region Propriedades
        public int IdMarca { get; set; }
        public int Incidencias { get; set; }
        public string DescricaoMarca { get; set; }
        #endregion

        #region Construtores
        public IncidenciasTopMarcasModel(DataRow linha)
        {
            // A NULL id or count becomes 0 and a NULL description becomes an empty string, so rows
            // without a make all show IdMarca 0.
            IdMarca = linha["IdMarca"] is DBNull ? 0 : Convert.ToInt32(linha["IdMarca"]);
            Incidencias = linha["Incidencias"] is DBNull ? 0 : Convert.ToInt32(linha["Incidencias"]);
            DescricaoMarca = linha["DescricaoMarca"].ToString();
        }
        #endregion
    }
}
