using static Dal.Connection;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dal.Zensazo
{
    /// <summary>
    /// Classe para efetuar as operações com a tabela tabela tbLocalizacao.
    /// </summary> 
    public class tbLocalizacao_Dal
    {
        #region Vars Globais
        Connection coneccao;
        #endregion

        #region Constructor
        public tbLocalizacao_Dal(String bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Métodos

        #region Método que insere registos na tabela tbLocalizacao.
        /// <summary>
        /// Método que insere registos na tabela tbLocalizacao.
        /// </summary> 
        public bool AdicionaRegisto(tbLocalizacao_Model model, out int saiId, out string saiMensagem)
        {
            saiId = GetMaxInCodigo();
            var Campos = "INSERT INTO tbLocalizacao " +
                               "(inCodigo," +
                               "teDescricao) " +
                               "VALUES " +
                               "(@inCodigo," +
                               "@teDescricao)";

            var parametros = new List<ParametrosSql>() { new ParametrosSql("@inCodigo", saiId.ToString()),
                                                         new ParametrosSql("@teDescricao", model.teDescricao ?? "")};

            try
            {

                coneccao.SetExecuta(Campos.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }
        #endregion

        #region Método que devolve registos da tabela tbLocalizacao.
        /// <summary>
        /// Método que devolve registos da tabela tbLocalizacao, De acordo com os parametros passados, em casa de devolver 
        /// lista vai (null) ou vazio vai com os dados todos.
        /// </summary> 
        public List<tbLocalizacao_Model> DevolveRegistos(string localizacao)
        {
            var Campos = " SELECT * FROM tbLocalizacao WHERE inCodigo > 0 ";
            var parametros = new List<ParametrosSql>();

            if (!string.IsNullOrEmpty(localizacao))
            {
                Campos += " AND teDescricao=@teDescricao";
                parametros.Add(new ParametrosSql("@teDescricao", localizacao));
            }

                return coneccao.GetRegistos(Campos, parametros).Tables[0]
                                                  .AsEnumerable()
                                                  .Select(tabela => new tbLocalizacao_Model(tabela))
                                                  .ToList();
        }
        #endregion

        #endregion

        #region Private

        #region Método que devolve o máximo do ID.
        // <summary>
        /// Método que devolve o máximo do ID, para calcular o proximo valor.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbLocalizacao")) + 1;
        }
        #endregion



        #endregion

    }
}
