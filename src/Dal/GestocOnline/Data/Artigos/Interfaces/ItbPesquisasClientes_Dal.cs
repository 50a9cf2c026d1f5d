/*
 * Declares the store for client search records. It has a paged read filtered by user, client name,
 * search term and a date range, and an insert that reports failure through saiMensagem.
 */
using System;
using System.Collections.Generic;
using Dal.GestocOnline.Model.Artigos;

namespace Dal.GestocOnline.Data.Artigos.Interfaces
{
    internal interface ItbPesquisasClientes_Dal
    {
        #region Sql Querys

        List<tbPesquisasClientes_Model> DevolveRegistos(int pagina, int numeroRegistos, string utilizador, string nomeCliente, string termoPesquisa, DateTime dataInicio, DateTime dataFim, string ficheiro);

        bool AdicionaRegisto(tbPesquisasClientes_Model modelo, out string saiMensagem);

        #endregion
    }
}
