/*
 * Declares two article queries that take a ficheiro string: a list of ArtigosAcumulados_Model for
 * one idArtigo, and a single ArtigosExistencias_Model.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Artigos;
using Dal.GestocOnline.Model.Artigos;
using Dal.GestocOnline.Model.Artigos;

namespace Dal.GestocOnline.Data.Artigos.Interfaces
{
    internal interface ItbArtigos_Dal
    {
        #region Sql Querys

        List<ArtigosAcumulados_Model> DevolveRegistos(int idArtigo, string ficheiro);

        ArtigosExistencias_Model DevoExistencias(string ficheiro);

        #endregion
    }
}
