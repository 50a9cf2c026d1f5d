/*
 * Holds one campaign header with a designation, make code, active flag, start, end and creation
 * dates, and a Total, filled blank or from a DataRow.
 */
using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbWeb_Campanhas_Model
    {
        #region Propriedades
        public int inRegisto { get; set; }
        public string teDesignacao { get; set; }
        public int inMarca { get; set; }
        public bool loAtivo { get; set; }
        /// <summary>
        /// Start and end dates are stored as given. No check keeps start before end, and loAtivo is
        /// not derived from them.
        /// </summary>
        public DateTime dhData_Inicio { get; set; }
        public DateTime dhData_Fim { get; set; }
        public DateTime dhData_Criacao { get; set; }
        public int byOperador { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbWeb_Campanhas_Model()
        {
            inRegisto = 0;
            teDesignacao = "";
            inMarca = 0;
            loAtivo = false;
            // A blank campaign has its start, end and creation dates all equal, so its period has
            // zero length.
            dhData_Inicio = DateTime.Parse("1980-01-01");
            dhData_Fim = DateTime.Parse("1980-01-01");
            dhData_Criacao = DateTime.Parse("1980-01-01");
            byOperador = 0;
            Total = 0;
        }

        public tbWeb_Campanhas_Model(DataRow linha)
        {
            inRegisto = int.Parse(linha["inRegisto"].ToString());
            teDesignacao = linha["teDesignacao"].ToString();
            inMarca = int.Parse(linha["inMarca"].ToString());
            // loAtivo takes a bool, or any non-zero number, as true. DBNull throws
            // InvalidCastException.
            loAtivo = Convert.ToBoolean(linha["loAtivo"]);
            dhData_Inicio = DateTime.Parse(linha["dhData_Inicio"].ToString());
            dhData_Fim = DateTime.Parse(linha["dhData_Fim"].ToString());
            dhData_Criacao = DateTime.Parse(linha["dhData_Criacao"].ToString());
            byOperador = int.Parse(linha["byOperador"].ToString());
            Total = int.Parse(linha["Total"].ToString());
        }
        #endregion
    }
}
