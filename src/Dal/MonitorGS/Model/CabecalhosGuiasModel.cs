/*
 * Holds one document header read from a query result: the document number and type, state, service
 * type, client name, execution date, the Expedicao and Categoria texts, operator name, and pieces
 * to collect versus pieces collected. The parameterless constructor sets every field to an empty
 * or zero value and a fixed date. The DataRow constructor copies each named column, parsing the
 * numbers and the date from their text form.
 */
using System;
using System.Data;



namespace Dal.MonitorGS.Model
{
    public class CabecalhosGuiasModel
    {
        public int NumeroDocumento { get; set; }
        public string TipoDocumento { get; set; }
        public int Estado { get; set; }
        public int TipoServicos { get; set; }
        public string NomeCliente { get; set; }
        public DateTime Data { get; set; }
        public string Expedicao { get; set; }
        public string Categoria { get; set; }
        public string NomeOperador { get; set; }
        public int TotalPecasRecolher { get; set; }
        public int TotalPecasRecolhidas { get; set; }

        public CabecalhosGuiasModel()
        {
            this.NumeroDocumento = 0;
            this.TipoDocumento = "";
            this.Estado = 0;
            this.TipoServicos = 0;
            this.NomeCliente = "";
            // The date defaults to the fixed value parsed from this string, not to
            // DateTime.MinValue.
            this.Data = DateTime.Parse("1980-01-01");
            this.Expedicao = "";
            this.Categoria = "";
            this.NomeOperador = "";
            this.TotalPecasRecolher = 0;
            this.TotalPecasRecolhidas = 0;
        }



        public CabecalhosGuiasModel(DataRow row)
        {
            // Each numeric column goes through ToString and then int.Parse. A DBNull column gives
            // an empty string and throws FormatException. A column name that is not in the row
            // makes the indexer throw.
            this.NumeroDocumento = int.Parse(row["inDocumento_Numero"].ToString());
            this.TipoDocumento = row["teDocumento_Tipo"].ToString();
            this.Estado = int.Parse(row["inEstado"].ToString());
            this.TipoServicos = int.Parse(row["inTipo_Servico"].ToString());
            this.NomeCliente = row["teNome"].ToString();
            // The date is parsed back from the text that ToString produced, and both steps use the
            // current culture.
            this.Data = DateTime.Parse(row["dhData_Execucao"].ToString());
            this.Expedicao = row["teExpedicao_Descricao"].ToString();
            this.Categoria = row["teCategoria"].ToString();
            this.NomeOperador = row["teOperadorNome"].ToString();
            this.TotalPecasRecolher = int.Parse(row["TotalPecasRecolher"].ToString());
            this.TotalPecasRecolhidas = int.Parse(row["TotalPecasRecolhidas"].ToString());
        }
    }
}
