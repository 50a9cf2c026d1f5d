using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbGaveta_Movimentos_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public DateTime dhData { get; set; }
        public int inOperador { get; set; }
        public int inGaveta { get; set; }
        /// <summary>
        /// moValor is a decimal, so amounts keep their decimal digits without binary rounding.
        /// </summary>
        public decimal moValor { get; set; }
        public string teObservacoes { get; set; }
        public int inFilial { get; set; }
        public string teNatureza { get; set; }
        #endregion

        #region Construtores
        public tbGaveta_Movimentos_Model()
        {
            inCodigo = 0;
            teDocumento_Tipo = "";
            inDocumento_Numero = 0;
            dhData = DateTime.Parse("1980-01-01");
            inOperador = 0;
            inGaveta = 0;
            moValor = 0;
            teObservacoes = "";
            inFilial = 0;
            teNatureza = "";
        }

        public tbGaveta_Movimentos_Model(DataRow linha)
        {
            inCodigo = Convert.ToInt32(linha["inCodigo"]);
            teDocumento_Tipo = linha["teDocumento_Tipo"].ToString();
            inDocumento_Numero = Convert.ToInt32(linha["inDocumento_Numero"]);
            dhData = Convert.ToDateTime(linha["dhData"]);
            inOperador = Convert.ToInt32(linha["inOperador"]);
            inGaveta = Convert.ToInt32(linha["inGaveta"]);
            // DBNull here throws InvalidCastException, so a movement with no stored amount cannot
            // be loaded. A double column is converted to the nearest decimal.
            moValor = Convert.ToDecimal(linha["moValor"]);
            teObservacoes = linha["teObservacoes"].ToString();
            inFilial = Convert.ToInt32(linha["inFilial"]);
            // teNatureza is copied as free text. Nothing here limits it to a fixed set of values.
            teNatureza = linha["teNatureza"].ToString();
        }
        #endregion
    }
}
