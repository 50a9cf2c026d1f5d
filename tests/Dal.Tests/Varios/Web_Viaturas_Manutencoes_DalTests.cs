/*
 * Exercises the maintenance-record data access class against one database. It inserts three
 * records, reads one back by the id that AdicionaRegisto returns, updates it and reads it again.
 * It then checks the plate filter with paging, and a window on the entry date. The same SQL query
 * file is passed to every DevolveRegistos call.
 */
using System;
using System.Linq;
using Dal.PelneRex;
using Model.PelneRex;
using Xunit;

namespace Dal.Tests.Varios
{
    public class Web_Viaturas_Manutencoes_DalTests
    {
        /// <summary>
        /// Connection string keyed by the class name and shared by the single test.
        /// </summary>
        private static readonly string cs = StandIn.ConnectionString(nameof(Web_Viaturas_Manutencoes_DalTests));

        [Fact]
        public void Manutencoes_NovaAtualizaELista_ComPaginacao()
        {
            var dal = new Web_Viaturas_Manutencoes_Dal(cs);
            var ficheiro = StandIn.Ficheiro("Querys/PelneRex/Web_Viaturas_Manutencoes_DevolveRegistos.sql");
            // The first record fills operator, start kilometres, branch and the active flag so the
            // read-back can check them. Its returned id is kept for every later lookup.
            var id = dal.AdicionaRegisto(new Web_Viaturas_Manutencoes_Model { teMatricula = "11-AA-11", byOperador = 2, teOperador = "Rui", inKmInicio = 5000, byFilial = 1, loAtivo = true,
                dhDataEntrada = new DateTime(2024, 10, 1), dhDataSaida = new DateTime(2024, 10, 2) }, out var mensagem);
            Assert.Equal("OK", mensagem);
            // This second record has the same plate, so the plate filter matches two rows and
            // paging has something to split.
            dal.AdicionaRegisto(new Web_Viaturas_Manutencoes_Model { teMatricula = "11-AA-11", loAtivo = true, dhDataEntrada = new DateTime(2024, 11, 1), dhDataSaida = new DateTime(2024, 11, 2) }, out mensagem);
            // This record has another plate and an entry date inside the one-month window used at
            // the end.
            dal.AdicionaRegisto(new Web_Viaturas_Manutencoes_Model { teMatricula = "22-BB-22", dhDataEntrada = new DateTime(2024, 10, 1), dhDataSaida = new DateTime(2024, 10, 3) }, out mensagem);

            // A nonzero id with an empty text filter, null paging and minimum dates should match
            // only the first record.
            var manutencao = Assert.Single(dal.DevolveRegistos(id, "", null, null, DateTime.MinValue, DateTime.MinValue, out var total, ficheiro));
            Assert.Equal("Rui", manutencao.teOperador);
            Assert.True(manutencao.loAtivo);

            // Three fields change so the second read can show that the update reached the
            // database.
            manutencao.loAtivo = false;
            manutencao.inKmFim = 5200;
            manutencao.teObservacoes_Manutencao = "Revisao feita";
            Assert.True(dal.AtualizaRegisto(manutencao, out mensagem), mensagem);
            // Reads from the database again rather than trusting the modified object.
            manutencao = dal.DevolveRegistos(id, "", null, null, DateTime.MinValue, DateTime.MinValue, out total, ficheiro).Single();
            Assert.False(manutencao.loAtivo);
            Assert.Equal(5200, manutencao.inKmFim);
            Assert.Equal("Revisao feita", manutencao.teObservacoes_Manutencao);

            // The page number comes first and the page size second, so this asks for page 2 of
            // size 1. Two records share the plate, so total is 2 and the single row on the page is
            // the first record.
            var pagina = dal.DevolveRegistos(0, "11-AA-11", 2, 1, DateTime.MinValue, DateTime.MinValue, out total, ficheiro);
            Assert.Equal(2, total);
            Assert.Equal(id, Assert.Single(pagina).inRegisto);
            // The entry-date window covers the first and third records. The second record entered
            // a month later and is excluded, leaving two rows.
            Assert.Equal(2, dal.DevolveRegistos(0, "", null, null, new DateTime(2024, 10, 1), new DateTime(2024, 10, 31), out total, ficheiro).Count);
        }
    }
}
