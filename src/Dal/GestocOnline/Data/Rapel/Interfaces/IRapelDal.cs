/*
 * Declares two rebate queries that share the same filters: date range, article group, family,
 * subfamily, brand and entity. One returns a paged list of detail rows and the other a single
 * accumulated total.
 */
using System;
using System.Collections.Generic;
using Dal.GestocOnline.Model.Rapel;

namespace Dal.GestocOnline.Data.Rapel.Interfaces
{
    internal interface IRapelDal
    {
        #region Sql Querys

        List<RapelDetaheModel> DevolveDetalhesRapel(DateTime dataInicio, DateTime dataFim, int inArtigoGrupo, int inFamilia, int inSubFamilia, int inMarca, int inEntidade, int pagina, int nRegistos, string ficheiro);

        RapelModel DevolveAcumuladoRapel(DateTime dataInicio, DateTime dataFim, int inArtigoGrupo, int inFamilia, int inSubFamilia, int inMarca, int inEntidade, string ficheiro);

        #endregion
    }
}
