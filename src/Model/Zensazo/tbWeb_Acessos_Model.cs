/*
 * Holds one pairing of an application code with an operator code, filled blank or from a DataRow
 * whose two columns must be non-null integers.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Acessos_Model
    {
        #region Propriedades
        public int inAplicacao { get; set; }
        public int byOperador { get; set; }
        #endregion

        #region Construtores
        public tbWeb_Acessos_Model()
        {
            inAplicacao = 0;
            byOperador = 0;
        }

        public tbWeb_Acessos_Model(DataRow linha)
        {
            inAplicacao = int.Parse(linha["inAplicacao"].ToString());
            byOperador = int.Parse(linha["byOperador"].ToString());
        }
        #endregion
    }
}
