/*
 * Seeds two profiles and checks that DevolveRegistos returns both, sorted by description, with
 * their codes intact.
 */
using System.Linq;
using Dal.GestocSistema;
using Xunit;

namespace Dal.Tests.Varios
{
    public class tbOperadores_Perfil_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(tbOperadores_Perfil_DalTests));

        [Fact]
        public void DevolveRegistos_TodosOsPerfis()
        {
            // Code 2 is inserted first, so the result order is seen to come from the query and not
            // from insertion.
            new Connection(cs).SetExecuta("INSERT INTO tbOperadores_Perfil (inCodigo, teDescricao) VALUES (2, 'Balcao'), (1, 'Administrador')");
            var perfis = new tbOperadores_Perfil_Dal(cs).DevolveRegistos(StandIn.Ficheiro("Querys/GestocSistema/tbOperadores_Perfil_DevolveRegistos.sql"));
            Assert.Equal(new[] { "Administrador", "Balcao" }, perfis.Select(x => x.teDescricao));
            Assert.Equal(1, perfis[0].inCodigo);
        }
    }
}
