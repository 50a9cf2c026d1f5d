/*
 * Holds a prospecting condition, a yes/no state and notes. The DataRow constructor casts directly,
 * so Estado must be a non-null bit column and the two text columns non-null strings; otherwise an
 * InvalidCastException is thrown.
 */
using System.Data;

namespace Dal.GestocOnline.Model.Contactos
{
    public class Contactos_Prospecao_Model
    {
        public string Condicao { get; set; }

        public bool Estado { get; set; }

        public string Observacoes { get; set; }

        public Contactos_Prospecao_Model()
        {
            this.Condicao = "";
            this.Estado = false;
            this.Observacoes = "";
        }

        public Contactos_Prospecao_Model(DataRow linha)
        {
            this.Condicao = (string)linha["Condicao"];
            this.Estado = (bool)linha["Estado"];
            this.Observacoes = (string)linha["Observacoes"];
        }
    }
}
