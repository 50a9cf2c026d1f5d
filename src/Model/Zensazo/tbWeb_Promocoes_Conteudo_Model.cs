/*
 * Builds one record from either empty defaults or a DataRow in which the columns inCodigo,
 * inPromocao and teCaminho must all exist.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Promocoes_Conteudo_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public int inPromocao { get; set; }
        public string teCaminho { get; set; }
        #endregion

        #region Construtores
        public tbWeb_Promocoes_Conteudo_Model()
        {
            inCodigo = 0;
            inPromocao = 0;
            teCaminho = "";
        }

        public tbWeb_Promocoes_Conteudo_Model(DataRow linha)
        {
            // A DBNull here turns into an empty string, so int.Parse throws a FormatException.
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            inPromocao = int.Parse(linha["inPromocao"].ToString());
            teCaminho = linha["teCaminho"].ToString();
        }
        #endregion
    }
}
