/*
 * Copies one DataRow into an object that holds five text columns and three integer ids. Each text
 * column is read through ToString, so DBNull arrives as an empty string. Each id column is checked
 * for DBNull first and becomes 0 when null.
 */
using System;
using System.Data;

namespace Model.Notificacoes
{
    public class NotificacoesModel
    {
        #region Propriedades
        public string CaminhoReport { get; set; }
        public string ModeloHtml { get; set; }
        public string Html { get; set; }
        public string Nome { get; set; }
        public int IdEmpresa { get; set; }
        public int IdGruposFuncionarios { get; set; }
        public int IdFuncionarios { get; set; }
        public string EmailGeral { get; set; }
        #endregion

        #region Construtores
        public NotificacoesModel(DataRow linha)
        {
            CaminhoReport = linha["CaminhoReport"].ToString();
            ModeloHtml = linha["ModeloHtml"].ToString();
            Html = linha["Html"].ToString();
            Nome = linha["Nome"].ToString();
            // The is DBNull test has to run before Convert.ToInt32, which throws
            // InvalidCastException on DBNull. A 0 here can't be told apart from a stored 0.
            IdEmpresa = linha["IdEmpresa"] is DBNull ? 0 : Convert.ToInt32(linha["IdEmpresa"]);
            IdGruposFuncionarios = linha["IdGruposFuncionarios"] is DBNull ? 0 : Convert.ToInt32(linha["IdGruposFuncionarios"]);
            IdFuncionarios = linha["IdFuncionarios"] is DBNull ? 0 : Convert.ToInt32(linha["IdFuncionarios"]);
            EmailGeral = linha["EmailGeral"].ToString();
        }
        #endregion
    }
}
