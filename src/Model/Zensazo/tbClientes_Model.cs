using System;
using System.Data;

namespace Model.Zensazo
{
    public class tbClientes_Model
    {
        #region Propriedades
        public int inCodigo { get; set; }
        public string teNome { get; set; }
        public string teSegundo_Nome { get; set; }
        public string teContribuinte { get; set; }
        public string teContacto { get; set; }
        public string teTelefone { get; set; }
        public string teSMS { get; set; }
        public string teMail { get; set; }
        public bool loInactivo { get; set; }
        public bool loAutorizo_Transmissao_Dados { get; set; }
        public string teCaminho_Imagem { get; set; }
        public int Total { get; set; }
        #endregion

        #region Construtores
        public tbClientes_Model()
        {
            inCodigo = 0;
            teNome = "";
            teSegundo_Nome = "";
            teContribuinte = "";
            teContacto = "";
            teTelefone = "";
            teSMS = "";
            teMail = "";
            loInactivo = false;
            loAutorizo_Transmissao_Dados = false;
            teCaminho_Imagem = "";
            Total = 0;
        }

        public tbClientes_Model(DataRow linha)
        {
            DataColumnCollection colunas = linha.Table.Columns;
            inCodigo = colunas.Contains("inCodigo") ? linha["inCodigo"] == DBNull.Value ? 0 : int.Parse(linha["inCodigo"].ToString()) : 0;
            teNome = colunas.Contains("teNome") ? linha["teNome"].ToString() : "";
            teSegundo_Nome = colunas.Contains("teSegundo_Nome") ? linha["teSegundo_Nome"].ToString() : "";
            teContribuinte = colunas.Contains("teContribuinte") ? linha["teContribuinte"].ToString() : "";
            teContacto = colunas.Contains("teContacto") ? linha["teContacto"].ToString() : "";
            teTelefone = colunas.Contains("teTelefone") ? linha["teTelefone"].ToString() : "";
            teSMS = colunas.Contains("teSMS") ? linha["teSMS"].ToString() : "";
            teMail = colunas.Contains("teMail") ? linha["teMail"].ToString() : "";
            loInactivo = colunas.Contains("loInactivo") ? linha["loInactivo"] == DBNull.Value ? false : Convert.ToBoolean(linha["loInactivo"]) : false;
            loAutorizo_Transmissao_Dados = colunas.Contains("loAutorizo_Transmissao_Dados") ? linha["loAutorizo_Transmissao_Dados"] == DBNull.Value ? false : Convert.ToBoolean(linha["loAutorizo_Transmissao_Dados"]) : false;
            teCaminho_Imagem = colunas.Contains("teCaminho_Imagem") ? linha["teCaminho_Imagem"].ToString() : "";
            Total = colunas.Contains("Total") ? linha["Total"] == DBNull.Value ? 0 : int.Parse(linha["Total"].ToString()) : 0;
        }
        #endregion
    }
}
