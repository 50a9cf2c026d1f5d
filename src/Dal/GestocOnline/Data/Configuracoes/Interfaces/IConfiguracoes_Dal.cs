/*
 * Declares the reads of Configuracoes_Model records, either all of them or one by string id, and
 * an update that returns a bool. Each works against the given ficheiro.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Configuracoes;

namespace Dal.GestocOnline.Data.Configuracoes.Interfaces
{
    internal interface IConfiguracoes_Dal
    {
        #region Ações

        List<Configuracoes_Model> DevolveRegistos(string ficheiro);
        bool AlteraRegisto(string ficheiro, Configuracoes_Model configuracoesModel);
        Configuracoes_Model DevolveRegistoUnico(string ficheiro, string id);

        #endregion
    }
}
