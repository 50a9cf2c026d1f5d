/*
 * Declares one query that lists sellers as Vendedores_Model, filtered by name, against the given
 * ficheiro.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Interfaces
{
    internal interface IVendedores_Dal
    {
        #region Sql Querys

        List<Vendedores_Model> DevolveRegistos(string nome, string ficheiro);

        #endregion
    }
}
