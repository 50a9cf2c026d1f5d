/*
 * Employee schedules are numbered per employee. The first two inserts for employee 5 return 1 and
 * 2, and the first insert for employee 6 starts again at 1. The test lists employee 5's schedules
 * by employee number, changes Monday's end time and the `loAlterado` flag, and rereads them.
 */
using System;
using System.Linq;
using Dal.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbFuncionarios_Horario_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbFuncionarios_Horario_DalTests));

        [Fact]
        public void Horario_CodigoPorFuncionario_ListaEAltera()
        {
            var dal = new tbFuncionarios_Horario_Dal(cs);
            var f = Bd.Q("tbFuncionarios_Horario_DevolveRegistos");
            // Only Monday's start and end times are set, and the end time is checked after the
            // round trip.
            var h = new tbFuncionarios_Horario_Model { inFuncionario = 5, inPeriodo = 1, dhSegunda_Inicio = new DateTime(2024, 1, 1, 9, 0, 0), dhSegunda_Fim = new DateTime(2024, 1, 1, 18, 0, 0) };
            // The return value is the per-employee code, and the message is "OK" on success.
            Assert.Equal(1, dal.AdicionaRegisto(h, out var msg));
            Assert.Equal("OK", msg);
            Assert.Equal(2, dal.AdicionaRegisto(new tbFuncionarios_Horario_Model { inFuncionario = 5, inPeriodo = 2 }, out msg));
            Assert.Equal(1, dal.AdicionaRegisto(new tbFuncionarios_Horario_Model { inFuncionario = 6, inPeriodo = 1 }, out msg));

            // `DevolveRegistos` takes an employee number, and employee 5's schedules come back in
            // code order.
            var lista = dal.DevolveRegistos(5, f);
            Assert.Equal(new[] { 1, 2 }, lista.Select(x => x.inCodigo));
            Assert.Equal(new DateTime(2024, 1, 1, 18, 0, 0), lista[0].dhSegunda_Fim);
            Assert.Single(dal.DevolveRegistos(6, f));

            lista[0].dhSegunda_Fim = new DateTime(2024, 1, 1, 17, 30, 0);
            lista[0].loAlterado = true;
            // The update must store both the new end time and the `loAlterado` flag set just
            // above.
            Assert.True(dal.AlteraRegisto(lista[0], out msg), msg);
            var alterado = dal.DevolveRegistos(5, f)[0];
            Assert.Equal(new DateTime(2024, 1, 1, 17, 30, 0), alterado.dhSegunda_Fim);
            Assert.True(alterado.loAlterado);
        }
    }
}
