/*
 * Reads, inserts, updates and deletes rows of the tbFuncionarios_Ausencias_Motivos table through
 * one Connection built from the database name given to the constructor. Reads load a SQL template
 * from a file, splice in an optional code filter and turn each row of the first result table into
 * a model object. Inserts work out the next code themselves from the current maximum before
 * writing, while updates and deletes use the code supplied by the caller. Errors from the write
 * statements are caught and reported through an out message instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Dal.Zensazo
{
    public class tbFuncionarios_Ausencias_Motivos_Dal
    {
        #region Inicializacões
        /// <summary>
        /// Shared by every query in the class, so all calls on one instance go to the same database
        /// named in the constructor.
        /// </summary>
        private Connection coneccao;

        public tbFuncionarios_Ausencias_Motivos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        #endregion

        #region Funções Internas
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder textQuery = new StringBuilder();
            using (StreamReader sr = new StreamReader(ficheiro))
            {
                textQuery.Append(sr.ReadToEnd());
                sr.Close();
            }

            return textQuery.ToString();
        }
        #endregion

        #region DevolveRegistos
        /// <summary>
        /// Devolver uma lista de registos
        /// </summary>
        /// <param name="inCodigo">inCodigo - Codigo</param> 
        public List<Model.Zensazo.tbFuncionarios_Ausencias_Motivos_Model> DevolveRegistos(int inCodigo
                                                                    , string ficheiro)
        {
            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>();
            StringBuilder textQuery = new StringBuilder();
            textQuery.Append(QueryPrincipal(ficheiro));

            #region Filtros

            // The template's @inCodigo text is a placeholder, not just a parameter. A positive
            // code turns every occurrence into an AND clause that still names @inCodigo, and the
            // added parameter then binds that name, so code 5 returns only rows with inCodigo = 5.
            // Zero or a negative code removes the placeholder, returning every row the template
            // selects.
            if (inCodigo > 0)
            {
                textQuery.Replace("@inCodigo", " AND tbFuncionarios_Ausencias_Motivos.inCodigo = @inCodigo");
                parametros.Add(new Connection.ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                textQuery.Replace("@inCodigo", "");
            }

            #endregion 
 

            // Only the first result table is read, and each DataRow is passed to the model
            // constructor.
            return coneccao.GetRegistos(textQuery.ToString(), parametros).Tables[0].AsEnumerable().Select(tabela => new Model.Zensazo.tbFuncionarios_Ausencias_Motivos_Model(tabela)).ToList();
        }


        #endregion

        #region Altera,Apaga e Adiciona Registos
        /// <summary>
        /// Adiciona um registo novo à tabela tbFuncionarios_Ausencias_Motivos
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="saiMensagem">Mensagem de erro</param>
        public int AdicionaRegisto(Model.Zensazo.tbFuncionarios_Ausencias_Motivos_Model model, out string saiMensagem)
        {

            saiMensagem = "";
            string query = "";
            // Runs outside the try below, so a failure here reaches the caller as an exception and
            // does not fill saiMensagem.
            int codMax = GetMaxInCodigo();
            query = @"INSERT INTO tbFuncionarios_Ausencias_Motivos
          (
              inCodigo 
             ,teDescricao 
             ,teCor 
          )
       VALUES
          (
              @inCodigo 
             ,@teDescricao 
             ,@teCor 
          )";



            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
           new Connection.ParametrosSql("@inCodigo" , codMax)
           ,new Connection.ParametrosSql("@teDescricao" , model.teDescricao)
           ,new Connection.ParametrosSql("@teCor" , model.teCor)
            };

            try
            {
                coneccao.SetExecuta(query, parametros);
                saiMensagem = "OK";

                return codMax;
            }
            catch (Exception ex)
            {
                saiMensagem = ex.Message;
                // The generated code is returned on failure too, so callers must check that
                // saiMensagem is "OK" before trusting that the row exists.
                return codMax;
            }
        }

        /// <summary>
        /// Altera um registo na tabela tbFuncionarios_Ausencias_Motivos
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="saiMensagem">Recebe em string a mensagem de erro</param>
        public bool AlteraRegisto(Model.Zensazo.tbFuncionarios_Ausencias_Motivos_Model model, out string saiMensagem)
        {
            // Initial value only; both paths below overwrite it.
            saiMensagem = "0";

            StringBuilder query = new StringBuilder();

            // The fragments are joined without line breaks, so the leading spaces in each one are
            // what keep the keywords apart, e.g. "...Motivos      SET".
            query.Append(@"UPDATE tbFuncionarios_Ausencias_Motivos");
            query.Append(@"      SET");
            query.Append(@"		     teDescricao = @teDescricao ");
            query.Append(@"		    ,teCor = @teCor ");
            query.Append(@"      WHERE");
            query.Append(@"		        inCodigo = @inCodigo ");

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
            new Connection.ParametrosSql("@inCodigo" , model.inCodigo)
           ,new Connection.ParametrosSql("@teDescricao" , model.teDescricao)
           ,new Connection.ParametrosSql("@teCor" , model.teCor)
            };

            try
            {
                coneccao.SetExecuta(query.ToString(), parametros);
                saiMensagem = "OK";


                return true;
            }
            catch (Exception ex)
            {
                // Failure text is prefixed with "Erro - ", unlike AdicionaRegisto, which passes
                // back the bare exception message.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Apaga um registo na tabela tbFuncionarios_Ausencias_Motivos
        /// </summary>
        /// <param name="inCodigo">inCodigo -  Codigo a ser apagado</param>
        /// <param name="saiMensagem">Recebe em string a mensagem de erro</param>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {

            string query = "DELETE FROM tbFuncionarios_Ausencias_Motivos WHERE inCodigo = @inCodigo";

            List<Connection.ParametrosSql> parametros = new List<Connection.ParametrosSql>()
            {
             new Connection.ParametrosSql("@inCodigo" , inCodigo)
            };


            try
            {
                coneccao.SetExecuta(query, parametros);
                saiMensagem = "Registo apagado com sucesso!";

                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Gera o inCodigo da tabela tbFuncionarios_Ausencias_Motivos
        /// </summary> 
        private int GetMaxInCodigo()
        {
            // The next code is the current maximum plus one: an empty table gives ISNULL 0 and so
            // 1, and a table whose highest code is 7 gives 8. Int32.Parse throws if the returned
            // text is not an integer.
            return Int32.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbFuncionarios_Ausencias_Motivos")) + 1;
        }

        #endregion
    }
}
