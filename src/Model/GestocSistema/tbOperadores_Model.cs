using System;
using System.Data;

namespace Model.GestocSistema
{
    public class tbOperadores_Model
    {
        #region Propriedades
        public int byNumero { get; set; }
        public int byCodigo { get; set; }
        public string teNome { get; set; }
        public string teChave { get; set; }
        #endregion

        #region Construtores
        public tbOperadores_Model()
        {
            byNumero = 0;
            byCodigo = 0;
            teNome = "";
            teChave = "";
        }

        public tbOperadores_Model(DataRow linha)
        {
            byNumero = int.Parse(linha["byNumero"].ToString());
            byCodigo = int.Parse(linha["byCodigo"].ToString());
            teNome = linha["teNome"].ToString();
            teChave = linha["teChave"].ToString();
        }
        #endregion
    }
}
