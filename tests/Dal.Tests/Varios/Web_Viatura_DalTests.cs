/*
 * Tests Web_Viatura_Dal on vehicle trips: adding, changing and listing them with filters and
 * paging, and listing vehicles still on the road for a filial, optionally restricted to one route.
 * The Nova helper inserts a trip with fixed kilometres, times and notes, and returns its number.
 * The two tests write to the same database, so each uses its own filial and operator values to
 * stay out of the other's filters.
 */
using System;
using System.Linq;
using Dal.PelneRex;
using Model.RotaMais;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Web_Viatura_DalTests
    {
        private static readonly string cs = StandIn.ConnectionString(nameof(Web_Viatura_DalTests));
        private readonly Web_Viatura_Dal dal = new Web_Viatura_Dal(cs);
        private readonly string ficheiro = StandIn.Ficheiro("Querys/PelneRex/Web_Viatura_DevolveRegistos.sql");

        /// <summary>
        /// Only the plate, filial, final kilometres and operator vary. A kmFim of 0 leaves the trip
        /// with no arrival reading.
        /// </summary>
        private int Nova(string matricula, short filial, int kmFim, int operador = 3)
        {
            var id = dal.AdicionaRegisto(new Web_Viaturas_Model
            {
                teMatricula = matricula, byFilial = filial, byOperador = operador, teOperador = "Rui", inKmInicio = 1000, inKmFim = kmFim,
                dhDataSaida = new DateTime(2024, 10, 1, 8, 0, 0), dhDataEntrada = new DateTime(2024, 10, 1, 18, 0, 0), teObservacoesIniciais = "Sai cheia"
            }, out var mensagem);
            Assert.Equal("OK", mensagem);
            return id;
        }

        [Fact]
        public void Viaturas_NovaAlteraELista_ComPaginacao()
        {
            var id = Nova("11-AA-11", 1, 0);
            Nova("22-BB-22", 1, 1200);
            Nova("33-CC-33", 2, 0);

            // The third argument selects one trip by number. Zeros, an empty plate and
            // DateTime.MinValue leave the other filters off.
            var viatura = Assert.Single(dal.DevolveRegistos(null, null, id, 0, 0, "", DateTime.MinValue, DateTime.MinValue, out var total, ficheiro));
            Assert.Equal("Sai cheia", viatura.teObservacoesIniciais);
            Assert.Equal(new DateTime(2024, 10, 1, 8, 0, 0), viatura.dhDataSaida);

            viatura.inKmFim = 1350;
            viatura.teObservacoesFinais = "Chegou";
            // The trip read back is changed and saved, then fetched again by plate to confirm that
            // inKmFim and teObservacoesFinais were stored.
            Assert.True(dal.AlteraRegisto(viatura, out var mensagem), mensagem);
            viatura = dal.DevolveRegistos(null, null, 0, 0, 0, "11-AA-11", DateTime.MinValue, DateTime.MinValue, out total, ficheiro).Single();
            Assert.Equal(1350, viatura.inKmFim);
            Assert.Equal("Chegou", viatura.teObservacoesFinais);

            // Operator 3 matches all three trips, so total is 3. With paging values 2 and 2, the
            // one row left on the page is the first trip created, so it sorts last of the three.
            var pagina = dal.DevolveRegistos(2, 2, 0, 0, 3, "", DateTime.MinValue, DateTime.MinValue, out total, ficheiro);
            Assert.Equal(3, total);
            Assert.Equal(id, Assert.Single(pagina).inRegisto);
            // The fourth argument, 1, keeps the two trips from filial 1.
            Assert.Equal(2, dal.DevolveRegistos(null, null, 0, 1, 0, "", DateTime.MinValue, DateTime.MinValue, out total, ficheiro).Count);
        }

        [Fact]
        public void EmTransito_SemQuilometrosDeChegada()
        {
            // Filial 5 and operator 4 keep these trips out of the other test's filters, which use
            // operator 3 and filial 1.
            Nova("44-DD-44", 5, 0, 4);
            Nova("55-EE-55", 5, 900, 4);
            // Only the trip without final kilometres counts as in transit. The 55-EE-55 trip has
            // kmFim 900.
            Assert.Equal("44-DD-44", Assert.Single(dal.DevolveRegistosEmTransito(5, ficheiro)).teMatricula);

            // The trip is linked to route 4 through delivery note GT 70, which is attached to the
            // trip's inRegisto in tbWeb_Viaturas_Documentos.
            new Connection(cs).SetExecuta("INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inRota) VALUES ('GT', 70, 4); " +
                "INSERT INTO tbWeb_Viaturas_Documentos (inCodigo, byRegisto_Viatura, inDocumento_Numero, teDocumento_Tipo) SELECT 1, inRegisto, 70, 'GT' FROM tbWeb_Viaturas WHERE teMatricula = '44-DD-44'");
            var porRota = StandIn.Ficheiro("Querys/PelneRex/Web_Viatura_DevolveRegistosEmTransitobyRota.sql");
            Assert.Equal("44-DD-44", Assert.Single(dal.DevolveRegistosEmTransitobyRota(5, 4, porRota)).teMatricula);
            // Route 3 has no linked document, so the same filial gives no result.
            Assert.Empty(dal.DevolveRegistosEmTransitobyRota(5, 3, porRota));
        }
    }
}
