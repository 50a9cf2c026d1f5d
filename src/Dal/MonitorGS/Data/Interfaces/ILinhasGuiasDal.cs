using System.Collections.Generic;
using Dal.MonitorGS.Model;

namespace Dal.MonitorGS.Data.Interfaces
{
    /// <summary>
    /// Only AlteraLinhaRecolhida writes. It reports success as a bool, with no message out
    /// parameter like the other writes have.
    /// </summary>
    internal interface ILinhasGuiasDal
    {
        #region Sql Querys

        /// <summary>
        /// fornecedoresExternos, recolhida and separada are nullable, so each can be passed as null
        /// besides true or false.
        /// </summary>
        List<LinhasGuiasModel> DevolveLinhas(List<string> tipoDocumento, int numeroDocumento, string ficheiro, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order);

        #endregion
        #region Ações

        /// <summary>
        /// Função que altera Linha de Encomeda Recolhida
        /// </summary>
        /// <param name="numeroDocumento"></param>
        /// <param name="tipoDocumento"></param>
        /// <param name="nivelDocumento"></param>
        /// <param name="numeroLinha"></param>
        /// <param name="operador"></param>
        /// <returns></returns>
        bool AlteraLinhaRecolhida(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int operador);

        #endregion
    }
}
