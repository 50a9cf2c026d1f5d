/*
 * Exercises tbTempos_Dal with the cs value from Bd.Cs and the f value from Bd.Q. Two work-time
 * records are added, one left open and one already closed. They are read back through the
 * open-only flag and through the employee, date and document filters. The open record is then
 * closed so that its duration in seconds can be checked. Closing works on the model read back, not
 * on the one that was added.
 */
using System;
using Dal.Zensazo;
using Model.Gestoc;
using Xunit;

namespace Dal.Tests.Zensazo3
{
    public class tbTempos_DalTests
    {
        private readonly string cs = Bd.Cs(nameof(tbTempos_DalTests));

        [Fact]
        public void Tempos_AbreFiltraEFechaComOTempoEmSegundos()
        {
            var dal = new tbTempos_Dal(cs);
            var f = Bd.Q("tbTempos_DevolveRegisto");
            // DateTime.MinValue, used together with 0 and null, leaves that filter unused in the
            // DevolveRegisto calls below.
            var nada = DateTime.MinValue;
            Assert.True(dal.AdicionaRegisto(new tbTempos_Model { inFuncionario = 3, teDocumento_Tipo = "OR", inDocumento_Numero = 50, inArtigo = 7, dhInicio = new DateTime(2024, 6, 3, 9, 0, 0) }, out var msg), msg);
            Assert.True(dal.AdicionaRegisto(new tbTempos_Model { inFuncionario = 4, teDocumento_Tipo = "OR", inDocumento_Numero = 51, dhInicio = new DateTime(2024, 6, 3, 8, 0, 0), dhFim = new DateTime(2024, 6, 3, 8, 30, 0), nuTempo = 1800 }, out msg), msg);

            // The true flag is expected to return only records with no end time, so only document
            // 50 comes back.
            var aberto = Assert.Single(dal.DevolveRegisto(0, nada, nada, null, 0, true, f));
            Assert.Equal(50, aberto.inDocumento_Numero);
            Assert.Equal(51, Assert.Single(dal.DevolveRegisto(4, new DateTime(2024, 6, 3), new DateTime(2024, 6, 3, 23, 0, 0), "OR", 0, false, f)).inDocumento_Numero);
            Assert.Equal(2, dal.DevolveRegistoByDataInicio(0, new DateTime(2024, 6, 3), new DateTime(2024, 6, 3, 23, 0, 0), "", 0, false, f).Count);

            // Closing at 10:30 a record opened at 9:00 gives 90 minutes, which the test expects to
            // be stored as 5400 seconds.
            Assert.True(dal.AlteraRegisto(aberto, new DateTime(2024, 6, 3, 10, 30, 0), out msg), msg);
            var fechado = Assert.Single(dal.DevolveRegisto(3, nada, nada, "", 50, false, f));
            Assert.Equal(5400m, fechado.nuTempo);
            Assert.Equal(new DateTime(2024, 6, 3, 10, 30, 0), fechado.dhFim);
            // A second close of the same record is expected to fail and to report the error
            // message checked below.
            Assert.False(dal.AlteraRegisto(aberto, new DateTime(2024, 6, 3, 11, 0, 0), out msg));
            Assert.Equal("Erro Grave: Erro ao calcular tempos", msg);

            Assert.True(dal.AdicionaRegisto(new tbTempos_Model { inFuncionario = 5, teDocumento_Tipo = "OR", inDocumento_Numero = 52, dhInicio = new DateTime(2024, 6, 3, 22, 0, 0) }, out msg), msg);
            // The end at 6:00 is earlier than the start at 22:00 on the same date. The test
            // expects 28799 seconds, one less than the 28800 of eight hours.
            Assert.True(dal.AlteraRegisto(Assert.Single(dal.DevolveRegisto(5, nada, nada, "", 52, true, f)), new DateTime(2024, 6, 3, 6, 0, 0), out msg), msg);
            Assert.Equal(28799m, Assert.Single(dal.DevolveRegisto(5, nada, nada, "", 52, false, f)).nuTempo);
        }
    }
}
