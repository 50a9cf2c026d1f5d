/*
 * Declares contact lookups by code and name, and a read of the prospecting records linked to one
 * contact.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Contactos;

namespace Dal.GestocOnline.Data.Contactos.Interfaces
{
    public interface IContactos_Dal
    {
        List<Contactos_Model> DevolveRegistos(int inCodigo, string nome, string ficheiro);
        List<Contactos_Prospecao_Model> DevolveProspecao(int inContacto, string ficheiro);
    }
}
