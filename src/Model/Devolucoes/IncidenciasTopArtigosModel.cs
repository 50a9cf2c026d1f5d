/*
 * Pairs an article id and description with its incidence count, read from a DataRow.
 */
using System;
using System.Data;

namespace Model.Devolucoes
{
    public class IncidenciasTopArtigosModel
    {
        #region Propriedades
        public int IdArtigo { get; set; }
        public int Incidencias { get; set; }
        public string DescricaoArtigo { get; set; }
        #endregion

        #region Construtores
        public IncidenciasTopArtigosModel(DataRow linha)
        {
            // A NULL id or count becomes 0 and a NULL description becomes an empty string, so a
            // row without an article reads as IdArtigo 0.
            IdArtigo = linha["IdArtigo"] is DBNull ? 0 : Convert.ToInt32(linha["IdArtigo"]);
            Incidencias = linha["Incidencias"] is DBNull ? 0 : Convert.ToInt32(linha["Incidencias"]);
            DescricaoArtigo = linha["DescricaoArtigo"].ToString();
        }
        #endregion
    }
}
