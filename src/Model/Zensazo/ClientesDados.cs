/*
 * Holds a customer's id, name, address, tax number, postal code and locality, either as empty
 * defaults or read from a DataRow. Each column in the DataRow constructor is guarded against
 * DBNull, so a row with nulls still yields 0 and empty strings.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class ClientesDados
    {
        #region Propriedades
        public int inEntidade { get; set; }
        public string teNome { get; set; }
        public string teMorada { get; set; }
        public string teContribuinte { get; set; }
        public string nmCodigoPostal { get; set; }
        public string nmLocalidade { get; set; }
        #endregion

        #region Construtores
        public ClientesDados()
        {
            inEntidade = 0;
            teNome = "";
            teMorada = "";
            teContribuinte = "";
            nmCodigoPostal = "";
            nmLocalidade = "";
        }

        public ClientesDados(DataRow linha)
        {
            // Convert.ToInt32 takes the column's numeric value or integer text directly, with no
            // string round trip; DBNull is tested first because converting it throws
            // InvalidCastException.
            inEntidade = linha["inEntidade"] == DBNull.Value ? 0 : Convert.ToInt32(linha["inEntidade"]);
            // Each text column maps DBNull to an empty string explicitly, which is the same result
            // that ToString alone would give.
            teNome = linha["teNome"] == DBNull.Value ? "" : linha["teNome"].ToString();
            teMorada = linha["teMorada"] == DBNull.Value ? "" : linha["teMorada"].ToString();
            teContribuinte = linha["teContribuinte"] == DBNull.Value ? "" : linha["teContribuinte"].ToString();
            nmCodigoPostal = linha["nmCodigoPostal"] == DBNull.Value ? "" : linha["nmCodigoPostal"].ToString();
            nmLocalidade = linha["nmLocalidade"] == DBNull.Value ? "" : linha["nmLocalidade"].ToString();
        }
        #endregion
    }
}
