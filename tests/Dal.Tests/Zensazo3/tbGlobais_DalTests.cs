/*
 * Seeds two settings, the second with NULL in every optional column. The test reads them by
 * designation and checks how NULLs are mapped, lists all settings with an empty filter, changes
 * one value, and checks that an unreachable server makes the update return false.
 */
using System.Linq;
using Dal.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbGlobais_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbGlobais_DalTests));

        [Fact]
        public void Globais_ListaPorDesignacaoEAlteraValor()
        {
            Bd.Sql(cs, "INSERT INTO tbGlobais (teDesignacao, teValor, teIdentificacao, teDescricao, loInterna, teGrupo, teCategoria) " +
                "VALUES ('Empresa_Nome', 'Oficina Silva', 'EMP', 'Nome da empresa', 1, 'Empresa', 'Geral'), ('Iva_Defeito', '23', NULL, NULL, NULL, NULL, NULL)");
            var dal = new tbGlobais_Dal(cs);

            // The designation identifies the setting, and `teValor` comes back as stored.
            var iva = Assert.Single(dal.DevolveRegistos("Iva_Defeito"));
            Assert.Equal("23", iva.teValor);
            // NULL text columns come back as an empty string, and a NULL `loInterna` comes back as
            // false.
            Assert.Equal("", iva.teGrupo);
            Assert.False(iva.loInterna);
            Assert.True(dal.DevolveRegistos("Empresa_Nome")[0].loInterna);
            // An empty designation returns every setting.
            Assert.Equal(new[] { "Empresa_Nome", "Iva_Defeito" }, dal.DevolveRegistos("").Select(x => x.teDesignacao));

            iva.teValor = "6";
            // `AlteraRegisto` returns only a bool and has no message out parameter.
            Assert.True(dal.AlteraRegisto(iva));
            Assert.Equal("6", dal.DevolveRegistos("Iva_Defeito")[0].teValor);
            // With the unreachable connection string, the update reports false.
            Assert.False(new tbGlobais_Dal(Bd.SemBaseDados).AlteraRegisto(iva));
        }
    }
}
