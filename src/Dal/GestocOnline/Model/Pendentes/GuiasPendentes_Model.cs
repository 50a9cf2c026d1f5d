/*
 * Holds one row of an outstanding-document listing: document type and number, three dates,
 * amounts, client and entity ids, a running total and two counters. The row constructor reads
 * every column as text and parses it back. Any DBNull column therefore becomes an empty string and
 * makes the parse throw FormatException.
 */
using System;
using System.Data;

namespace Dal.GestocOnline.Model.Pendentes
{
    public class GuiasPendentes_Model
    {
        public string teDocTipo { get; set; }
        public int inDocNumero { get; set; }
        public DateTime dhData_Execucao { get; set; }
        public DateTime dhDatEmissao { get; set; }
        public DateTime dhDatVencimento { get; set; }
        public string teDescricao { get; set; }
        public decimal moValor { get; set; }
        public decimal moLiquido { get; set; }
        public decimal moPendente { get; set; }
        public int inCliente { get; set; }
        public int inEntidade { get; set; }
        public decimal acumulado { get; set; }
        public int ndias { get; set; }
        public int total { get; set; }

        public GuiasPendentes_Model()
        {
            teDocTipo = "";
            inDocNumero = 0;
            // 1980-01-01 is the placeholder for all three dates until a row fills them.
            dhData_Execucao = DateTime.Parse("1980-01-01");
            dhDatEmissao = DateTime.Parse("1980-01-01");
            dhDatVencimento = DateTime.Parse("1980-01-01");
            teDescricao = "";
            moValor = 0.00m;
            moLiquido = 0.00m;
            moPendente = 0.00m;
            inCliente = 0;
            inEntidade = 0;
            acumulado = 0.00m;
            ndias = 0;
            total = 0;
        }

        public GuiasPendentes_Model(DataRow row)
        {
            teDocTipo = row["teDocTipo"].ToString();
            inDocNumero = int.Parse(row["inDocNumero"].ToString());
            // Parsing uses the same current culture that ToString used, so the text round-trips.
            // The default DateTime text keeps whole seconds only, so any fraction of a second is
            // dropped.
            dhData_Execucao = DateTime.Parse(row["dhData_Execucao"].ToString());
            dhDatEmissao = DateTime.Parse(row["dhDatEmissao"].ToString());
            dhDatVencimento = DateTime.Parse(row["dhDatVencimento"].ToString());
            teDescricao = row["teDescricao"].ToString();
            moValor = Decimal.Parse(row["moValor"].ToString());
            moLiquido = Decimal.Parse(row["moLiquido"].ToString());
            moPendente = Decimal.Parse(row["moPendente"].ToString());
            inCliente = int.Parse(row["inCliente"].ToString());
            inEntidade = int.Parse(row["inEntidade"].ToString());
            acumulado = Decimal.Parse(row["acumulado"].ToString());
            ndias = int.Parse(row["ndias"].ToString());
            total = int.Parse(row["total"].ToString());
        }
    }
}
