/*
 * Holds one document line as read from a query result. One constructor fills every property from a
 * DataRow by column name, and a parameterless one sets neutral defaults.
 */
using System;
using System.Data;

namespace Dal.MonitorGS.Model
{
    public class LinhasGuiasModel
    {
        public int NumeroLinha { get; set; }
        public string TipoDocumento { get; set; }
        public int NumeroDocumento { get; set; }
        public DateTime Data { get; set; }
        public string Referencia { get; set; }
        public string ReferenciaFornecedor { get; set; }
        public string Designacao { get; set; }
        public string LocalDescarga { get; set; }
        public string NomeCliente { get; set; }
        public string Documento { get; set; }
        public decimal Quantidade { get; set; }
        public bool Recolhida { get; set; }
        public int NivelDocumento { get; set; }
        public string Observacoes { get; set; }
        public DateTime DataRecolha { get; set; }
        public int OperadorRecolha { get; set; }
        public string Localizacao { get; set; }
        public string Marca { get; set; }
        public int IdFuncionario { get; set; }
        public string CategoriaCliente { get; set; }
        public int TipoServico { get; set; }
        public string Observacao { get; set; }
        public int SeparadosQuantidade { get; set; }
        public string ReferenciaSegunda { get; set; }
        public string Matricula { get; set; }

        public LinhasGuiasModel()
        {
            NumeroLinha = 0;
            TipoDocumento = "";
            NumeroDocumento = 0;
            // Dates default to 1980-01-01 instead of DateTime.MinValue; strings default to empty
            // and numbers to zero.
            Data = DateTime.Parse("1980-01-01");
            Referencia = "";
            ReferenciaFornecedor = "";
            Designacao = "";
            LocalDescarga = "";
            NomeCliente = "";
            Documento = "";
            Quantidade = 0;
            Recolhida = false;
            NivelDocumento = 0;
            Observacoes = "";
            DataRecolha = DateTime.Parse("1980-01-01");
            OperadorRecolha = 0;
            Localizacao = "";
            Marca = "";
            IdFuncionario = 0;
            CategoriaCliente = "";
            TipoServico = 0;
            Observacao = "";
            SeparadosQuantidade = 0;
            ReferenciaSegunda = "";
            Matricula = "";
        }
        /// <summary>
        /// Every named column must exist in the row, or the indexer throws. Several column names
        /// differ from their property, e.g. Descricao fills Designacao and byTipo fills
        /// NivelDocumento.
        /// </summary>
        public LinhasGuiasModel(DataRow row)
        {
            // Numeric and date columns are read as text and parsed with the current culture. A
            // DBNull value prints as an empty string, which Parse rejects with a FormatException.
            NumeroLinha = int.Parse(row["NumeroLinha"].ToString());
            TipoDocumento = row["teDocumento_Tipo"].ToString();
            NivelDocumento = int.Parse(row["byTipo"].ToString());
            Quantidade = decimal.Parse(row["Quantidade"].ToString());
            NumeroDocumento = int.Parse(row["inDocumento_Numero"].ToString());
            Data = DateTime.Parse(row["Data"].ToString());
            Referencia = row["Referencia"].ToString();
            ReferenciaFornecedor = row["ReferenciaFornecedor"].ToString();
            Designacao = row["Descricao"].ToString();
            LocalDescarga = row["teLocal_Descarga"].ToString();
            NomeCliente = row["teNome"].ToString();
            // Documento reads teDocumento_Tipo, the same column as TipoDocumento, so the two
            // properties hold the same value.
            Documento = row["teDocumento_Tipo"].ToString();
            // Convert.ToBoolean accepts the text True or False, which is how a boolean column
            // value prints.
            Recolhida = Convert.ToBoolean(row["Recolhida"].ToString());
            Observacoes = row["meObservacoes"].ToString();
            DataRecolha = DateTime.Parse(row["DataRecolha"].ToString());
            OperadorRecolha = int.Parse(row["OperadorRecolha"].ToString());
            Localizacao = row["Localizacao"].ToString();
            Marca = row["Marca"].ToString();
            IdFuncionario = int.Parse(row["inFuncionario"].ToString());
            // Field<string> returns null for DBNull, so this property and the other Field<string>
            // reads can be null, while the ToString reads give an empty string.
            CategoriaCliente = row.Field<string>("teCategoria");
            TipoServico = int.Parse(row["inTipo_Servico"].ToString());
            Observacao = row.Field<string>("Observacao");
            SeparadosQuantidade = int.Parse(row["nuSeparados_Quantidade"].ToString());
            ReferenciaSegunda = row.Field<string>("ReferenciaSegunda");
            Matricula = row.Field<string>("Matricula");
        }
    }
}
