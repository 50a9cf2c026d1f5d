/*
 * Holds one vehicle make with its description, a second code, a catalogue text and a changed flag,
 * filled blank or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWebViaturas_Marcas_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teDescricao { get; set; }
        public string teCodigo_TORNEVAN { get; set; }
        public string teCatalogo { get; set; }
        public bool loAlterado { get; set; }
        #endregion

        #region Construtores
        public tbWebViaturas_Marcas_Model()
        {
            inCodigo = 0;
            teDescricao = "";
            teCodigo_TORNEVAN = "";
            teCatalogo = "";
            loAlterado = false;
        }

        public tbWebViaturas_Marcas_Model(DataRow linha)
        {
            inCodigo = int.Parse(linha["inCodigo"].ToString());
            teDescricao = linha["teDescricao"].ToString();
            // The code and catalogue columns are copied as text, so DBNull becomes an empty
            // string.
            teCodigo_TORNEVAN = linha["teCodigo_TORNEVAN"].ToString();
            teCatalogo = linha["teCatalogo"].ToString();
            // loAlterado accepts a bool or a numeric column, where non-zero means true. A DBNull
            // value throws InvalidCastException.
            loAlterado = Convert.ToBoolean(linha["loAlterado"]);
        }
        #endregion
    }
}
