/*
 * Stores and finds image paths linked to a vehicle brand, model and series in tbViaturas_Imagens.
 * DevolveRegistos loads a SQL template from a file and replaces the @inViatura_Marca,
 * @inViatura_Modelo and @inViatura_Serie tokens with AND conditions or with nothing, then turns
 * the rows into models. InsereRegisto first computes the next code from the table's maximum, then
 * inserts the row and runs WebTrataCamposNulls in the same command. ApagaRegisto deletes a row by
 * that code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Dal.Connection;
using System.IO;
using Model.Zensazo;
using System.Data;

namespace Dal.Zensazo
{
    public class tbViaturas_Imagens_Dal
    {
        private Connection coneccao;


        public tbViaturas_Imagens_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }
        /// <summary>
        /// Este método pesquisa e devolve os registos que 
        /// obedecem aos critérios de pesquisa
        /// </summary>
        public List<tbViaturas_Imagens_Model> DevolveRegistos(int inMarca, int inModelo,
                                                                        int inSerie, string ficheiro)
        {
            string clausulaWhere = "";
            List<ParametrosSql> Param = new List<ParametrosSql>();
            string q = QueryPrincipal(ficheiro);

            // Here zero is a real filter value; only negative numbers, such as -1, leave brand,
            // model or series unfiltered.
            if (inMarca >= 0)
            {
                clausulaWhere += " AND tbViaturas_Imagens.inViatura_Marca = @inViatura_Marca";
                q = q.Replace("@inViatura_Marca", clausulaWhere);
                Param.Add(new ParametrosSql("@inViatura_Marca", inMarca.ToString()));
            }
            else
            {
                q = q.Replace("@inViatura_Marca", "");
            }

            if (inModelo >= 0)
            {
                clausulaWhere += " AND tbViaturas_Imagens.inViatura_Modelo = @inViatura_Modelo";
                q = q.Replace("@inViatura_Modelo", clausulaWhere);
                Param.Add(new ParametrosSql("@inViatura_Modelo", inModelo.ToString()));
            }
            else
            {
                q = q.Replace("@inViatura_Modelo", "");
            }

            // The column is inViatura_Modelo_Serie, but the token and the parameter are named
            // @inViatura_Serie, so the template file has to use that token.
            if (inSerie >= 0)
            {
                clausulaWhere += " AND tbViaturas_Imagens.inViatura_Modelo_Serie = @inViatura_Serie";
                q = q.Replace("@inViatura_Serie", clausulaWhere);
                Param.Add(new ParametrosSql("@inViatura_Serie", inSerie.ToString()));
            }
            else
            {
                q = q.Replace("@inViatura_Serie", "");
            }                        

            return coneccao.GetRegistos(q, Param).Tables[0].AsEnumerable()
                            .Select(tabela => new tbViaturas_Imagens_Model(tabela)).ToList();
        }

        /// <summary>
        /// Este método insere um novo registo na base de dados, com os dados indicados
        /// no objeto "modelo". Preenche, ainda, a variavel "saiMensagem" so sucesso ou
        /// insucesso da inserção
        /// Retorna um inteiro com o valor do código com que inseriu o registo ou 0
        /// em caso de insucesso
        /// </summary>
        public int InsereRegisto(tbViaturas_Imagens_Model model, out string saiMensagem)
        {
            // GetMaxInCodigo runs outside the try, so a failure while reading the maximum reaches
            // the caller as an exception rather than as a 0 return.
            int inCodigo = GetMaxInCodigo();
            StringBuilder SQL = new StringBuilder();
            SQL.Append("INSERT INTO tbViaturas_Imagens");
            SQL.Append("      (");
            SQL.Append("           [inCodigo]");
            SQL.Append("		    ,[inViatura_Marca]");
            SQL.Append("          ,[inViatura_Modelo]");
            SQL.Append("		    ,[inViatura_Modelo_Serie]");
            SQL.Append("		    ,[teCaminho_Imagem]");
            SQL.Append("		    ,[dhData_Criacao]");
            SQL.Append("		    ,[byOperador]");
            SQL.Append("		)");
            SQL.Append("      VALUES");
            SQL.Append("         (");
            SQL.Append("		        @inCodigo");
            SQL.Append("		       ,@inViatura_Marca");
            SQL.Append("		       ,@inViatura_Modelo");
            SQL.Append("             ,@inViatura_Modelo_Serie");
            SQL.Append("             ,@teCaminho_Imagem");
            SQL.Append("             ,@dhData_Criacao");
            SQL.Append("             ,@byOperador");            
            SQL.Append("         )");
            // The stored procedure call is part of the same command text, so it runs right after
            // the insert within one SetExecuta call.
            SQL.Append("EXEC WebTrataCamposNulls 'tbViaturas_Imagens'");

            // Integer fields are sent as text, and the creation date is formatted as yyyy-MM-dd
            // HH:mm:ss with the hour in 24-hour form.
            var Param = new List<ParametrosSql>{new ParametrosSql("@inCodigo", inCodigo.ToString()),
                                                new ParametrosSql("@inViatura_Marca", model.inViatura_Marca.ToString()),
                                                new ParametrosSql("@inViatura_Modelo", model.inViatura_Modelo.ToString()),
                                                new ParametrosSql("@inViatura_Modelo_Serie", model.inViatura_Modelo_Serie.ToString()),
                                                new ParametrosSql("@teCaminho_Imagem", model.teCaminho_Imagem),
                                               new ParametrosSql("@dhData_Criacao", model.dhData_Criacao.ToString("yyyy-MM-dd HH:mm:ss")),
                                                new ParametrosSql("@byOperador", model.byOperador.ToString())};

            try
            {
                coneccao.SetExecuta(SQL.ToString(), Param);
                saiMensagem = "OK";
                // The code returned is the one computed before the insert. 0 is reserved for
                // failure, since GetMaxInCodigo yields at least 1 when the stored codes are
                // non-negative.
                return inCodigo;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return 0;
            }
        }

        public bool ApagaRegisto(tbViaturas_Imagens_Model modelo, out string saiMensagem)
        {
            // Only modelo.inCodigo is used; the other fields of the model are ignored.
            string SQL = "DELETE FROM tbViaturas_Imagens WHERE inCodigo = @inCodigo";

            var Param = new List<ParametrosSql>(){new ParametrosSql("@inCodigo", modelo.inCodigo)};            

            try
            {
                coneccao.SetExecuta(SQL, Param);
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
        /// Reads the template file named by ficheiro in full and returns its text.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder texto = new StringBuilder();
            StreamReader ficheiroLe = new StreamReader(ficheiro);
            texto.Append(ficheiroLe.ReadToEnd());
            ficheiroLe.Close();
            return texto.ToString();
        }

        /// <summary>
        /// ISNULL turns the MAX of an empty table into 0, so the first code is 1. With a highest
        /// code of 41, the next code is 42.
        /// </summary>
        private int GetMaxInCodigo()
        {
            return int.Parse(coneccao.GetValor("SELECT ISNULL(MAX(inCodigo),0) from tbViaturas_Imagens")) + 1;
        }
    }
}
