/*
 * Inserts, updates and queries rows of tbGaveta_Movimentos through the class's own Connection.
 * Both query methods load a SQL template file through QueryPrincipal. They then turn each
 * placeholder token in it, such as @inFilial, @dhFim or @orderBy, into either an AND clause with a
 * bound parameter or an empty string before running it, so the template's tokens and these
 * replacements have to stay in step. GetMaxInCodigo supplies the next key for inserts, and the
 * write methods report failure through a bool and an out message instead of throwing.
 */
namespace Dal.Zensazo
{
    using static Dal.Connection;
    using Model.Zensazo;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Web;

    public class tbGaveta_Movimentos_Dal
    {
        /// <summary>
        /// Created once per instance from the bd string and shared by every query and command
        /// below.
        /// </summary>
        private Connection coneccao;

        public tbGaveta_Movimentos_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the full text of the SQL template at the given path; callers then replace its
        /// tokens before running it.
        /// </summary>
        internal String QueryPrincipal(String ficheiro)
        {
            StringBuilder str = new StringBuilder();
            StreamReader reader = new StreamReader(ficheiro);
            str.Append(reader.ReadToEnd());
            reader.Close();

            return str.ToString();
        }

        /// <summary>
        /// Writes one row with every column taken from the model, including inCodigo, so the caller
        /// supplies the key, for instance from GetMaxInCodigo.
        /// </summary>
        public bool AdicionaRegisto(tbGaveta_Movimentos_Model model, out string saiMensagem)
        {
            StringBuilder str = new StringBuilder();

            str.Append(" INSERT INTO tbGaveta_Movimentos");
            str.Append(" (");
            str.Append("          inCodigo");
            str.Append("          ,teDocumento_Tipo");
            str.Append(" 		    ,inDocumento_Numero");
            str.Append(" 		    ,dhData");
            str.Append(" 		    ,inOperador");
            str.Append(" 		    ,inGaveta");
            str.Append(" 		    ,moValor");
            str.Append(" 		    ,teObservacoes");
            str.Append(" 		    ,inFilial");
            str.Append(" 		    ,teNatureza");
            str.Append(" )");
            str.Append(" VALUES");
            str.Append(" (");
            str.Append("          @inCodigo");
            str.Append("          ,@teDocumento_Tipo");
            str.Append(" 		    ,@inDocumento_Numero");
            str.Append(" 		    ,@dhData");
            str.Append(" 		    ,@inOperador");
            str.Append(" 		    ,@inGaveta");
            str.Append(" 		    ,@moValor");
            str.Append(" 		    ,@teObservacoes");
            str.Append(" 		    ,@inFilial");
            str.Append(" 		    ,@teNatureza");
            str.Append(" )");

            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", model.inCodigo));
            parametros.Add(new ParametrosSql("@teDocumento_Tipo", model.teDocumento_Tipo));
            parametros.Add(new ParametrosSql("@inDocumento_Numero", model.inDocumento_Numero));
            parametros.Add(new ParametrosSql("@dhData", model.dhData));
            parametros.Add(new ParametrosSql("@inOperador", model.inOperador));
            parametros.Add(new ParametrosSql("@inGaveta", model.inGaveta));
            parametros.Add(new ParametrosSql("@moValor", model.moValor));
            parametros.Add(new ParametrosSql("@teObservacoes", model.teObservacoes));
            parametros.Add(new ParametrosSql("@inFilial", model.inFilial));
            parametros.Add(new ParametrosSql("@teNatureza", model.teNatureza));

            // Any exception from SetExecuta becomes a false result and an 'Erro - ' message, so
            // callers have to check the return value and saiMensagem.
            try
            {
                coneccao.SetExecuta(str.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;

            }
        }


        /// <summary>
        /// Each filter argument controls one token in the template. A positive number, non-empty
        /// text or a date other than default(DateTime) replaces the token with an AND clause and
        /// adds a bound parameter. Zero, null, empty or DateTime.MinValue removes the token and
        /// leaves that column unfiltered.
        /// </summary>
        public List<tbGaveta_Movimentos_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inDocumento_Numero, int inFilial, DateTime? dhData, int byOperador, DateTime? dhDataInicio, DateTime? dhDataFim, String ficheiro)
        {
            string predicado = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string sql = QueryPrincipal(ficheiro);


            // codigo
            if (inCodigo > 0)
            {
                predicado = " AND tbGaveta_Movimentos.inCodigo = @inCodigo ";
                // string.Replace does not rescan its output, so the @inCodigo inside the inserted
                // clause survives as the parameter name. Each token here is replaced exactly once,
                // and no later token name appears in an earlier clause; a later Replace on such a
                // name would strip it.
                sql = sql.Replace("@inCodigo", predicado);
                parametros.Add(new ParametrosSql("@inCodigo", inCodigo));
            }
            else
            {
                sql = sql.Replace("@inCodigo", "");
            }


            // inFilial
            if (inFilial > 0)
            {
                predicado = " AND tbGaveta_Movimentos.inFilial = @inFilial ";
                sql = sql.Replace("@inFilial", predicado);
                parametros.Add(new ParametrosSql("@inFilial", inFilial));
            }
            else
            {
                sql = sql.Replace("@inFilial", "");
            }

            // teDocumento_Tipo
            if (!String.IsNullOrEmpty(teDocumento_Tipo))
            {
                predicado = " AND tbGaveta_Movimentos.teDocumento_Tipo = @teDocumento_Tipo ";
                sql = sql.Replace("@teDocumento_Tipo", predicado);
                parametros.Add(new ParametrosSql("@teDocumento_Tipo", teDocumento_Tipo));
            }
            else
            {
                sql = sql.Replace("@teDocumento_Tipo", "");
            }

            if (inDocumento_Numero > 0)
            {
                predicado = " AND tbGaveta_Movimentos.inDocumento_Numero = @inDocumento_Numero ";
                sql = sql.Replace("@inDocumento_Numero", predicado);
                parametros.Add(new ParametrosSql("@inDocumento_Numero", inDocumento_Numero));
            }
            else
            {
                sql = sql.Replace("@inDocumento_Numero", "");
            }

            // dhData
            if (dhData != null && dhData != default(DateTime))
            {
                // Only the calendar day is kept, so a value at any hour of day D filters from
                // midnight of D onward; like @dhInicio, this is a lower bound only.
                DateTime d = (DateTime)dhData;
                d = d.Date;

                predicado = " AND tbGaveta_Movimentos.dhData >= @dhData ";
                sql = sql.Replace("@dhData", predicado);
                parametros.Add(new ParametrosSql("@dhData", d));
            }
            else
            {
                sql = sql.Replace("@dhData", "");
            }


            //byOperador
            if (byOperador > 0)
            {
                // The template token is @operador, while the clause filters on the inOperador
                // column.
                predicado = " AND tbGaveta_Movimentos.inOperador = @operador ";
                sql = sql.Replace("@operador", predicado);
                parametros.Add(new ParametrosSql("@operador", byOperador));
            }
            else
            {
                sql = sql.Replace("@operador", "");
            }

            //Inicio 
            if (dhDataInicio != null && dhDataInicio != default(DateTime))
            {
                DateTime d = (DateTime)dhDataInicio;
                d = d.Date;

                predicado = " AND tbGaveta_Movimentos.dhData >= @dhInicio ";
                sql = sql.Replace("@dhInicio", predicado);
                parametros.Add(new ParametrosSql("@dhInicio", d));
            }
            else
            {
                sql = sql.Replace("@dhInicio", "");
            }

            //Fim
            if (dhDataFim != null && dhDataFim != default(DateTime))
            {
                // The end day is moved to midnight of the following day and compared with <, so an
                // end value anywhere in day D includes every movement up to the end of D, whatever
                // its time.
                DateTime d = (DateTime)dhDataFim;
                d = d.Date.AddDays(1);

                predicado = " AND tbGaveta_Movimentos.dhData < @dhFim ";
                sql = sql.Replace("@dhFim", predicado);
                parametros.Add(new ParametrosSql("@dhFim", d));
            }
            else
            {
                sql = sql.Replace("@dhFim", "");
            }


            // No drawer filter or ordering is offered here, so both tokens are blanked and rows
            // come back in whatever order the template text itself gives.
            sql = sql.Replace("@gaveta", "");
      
            sql = sql.Replace("@orderBy", "");

            var registos = coneccao.GetRegistos(sql, parametros);
         

            // Each row of the first result table becomes a model; an empty result gives an empty
            // list.
            return registos.Tables[0].AsEnumerable().Select(
                tabela => new tbGaveta_Movimentos_Model(tabela)).ToList();

        }


        /// <summary>
        /// Picks the movement with the highest inCodigo among rows matching the branch, operator
        /// and drawer, where a value of zero or less drops that filter; returns null when nothing
        /// matches.
        /// </summary>
        public tbGaveta_Movimentos_Model DevolveUltimoMovimento(int inFilial, int caixa, int operador, String ficheiro)
        {
            string predicado = "";
            List<ParametrosSql> parametros = new List<ParametrosSql>();
            string sql = QueryPrincipal(ficheiro);

            sql = sql.Replace("@inCodigo", "");
            // inFilial
            if (inFilial > 0)
            {
                predicado = " AND tbGaveta_Movimentos.inFilial = @inFilial ";
                sql = sql.Replace("@inFilial", predicado);
                parametros.Add(new ParametrosSql("@inFilial", inFilial));
            }
            else
            {
                sql = sql.Replace("@inFilial", "");
            }

            //operador
            if (operador > 0)
            {
                predicado = " AND tbGaveta_Movimentos.inOperador = @operador ";
                sql = sql.Replace("@operador", predicado);
                parametros.Add(new ParametrosSql("@operador", operador));
            }
            else
            {
                sql = sql.Replace("@operador", "");
            }

            
            if (caixa > 0)
            {
                predicado = " AND tbGaveta_Movimentos.inGaveta = @gaveta ";
                sql = sql.Replace("@gaveta", predicado);
                parametros.Add(new ParametrosSql("@gaveta", caixa));
            }
            else
            {
                sql = sql.Replace("@gaveta", "");
            }

            // Every token this lookup does not use, including @inCodigo above, is blanked so the
            // text holds no parameter name without a matching bound value.
            sql = sql.Replace("@teDocumento_Tipo", "");
            sql = sql.Replace("@inDocumento_Numero", "");
            sql = sql.Replace("@dhData", "");
            sql = sql.Replace("@inOperador", "");
            sql = sql.Replace("@dhInicio", "");
            sql = sql.Replace("@dhFim", "");

            // The last movement here means the highest inCodigo, not the latest dhData;
            // FirstOrDefault below takes the top row.
            predicado = "ORDER BY inCodigo DESC";
            sql = sql.Replace("@orderBy", predicado);

            var registos = coneccao.GetRegistos(sql, parametros);

            return registos.Tables[0].AsEnumerable()
                    .Select(tabela => new tbGaveta_Movimentos_Model(tabela)).FirstOrDefault();
        }


        /// <summary>
        /// Returns the next free code as the current maximum plus one; on an empty table ISNULL
        /// turns the missing maximum into 0, giving 1.
        /// </summary>
        public int GetMaxInCodigo()
        {
            string sql = "SELECT ISNULL(MAX(inCodigo),0) from tbGaveta_Movimentos";
            return Int32.Parse(coneccao.GetValor(sql)) + 1;
        }

        /// <summary>
        /// Rewrites every column except inCodigo for the row whose inCodigo matches the model's;
        /// success only means SetExecuta did not throw, since no affected-row count is read.
        /// </summary>
        public bool AlteraRegisto(tbGaveta_Movimentos_Model modelo, out string saiMensagem)
        {
              
            StringBuilder str = new StringBuilder();
            str.Append("UPDATE [tbGaveta_Movimentos]");
            str.Append("      SET");
            str.Append("		     [teDocumento_Tipo] = @teDocumento_Tipo");
            str.Append("          ,[inDocumento_Numero] = @inDocumento_Numero");
            str.Append("          ,[dhData] = @dhData");
            str.Append("          ,[inOperador] = @inOperador");
            str.Append("          ,[inGaveta] = @inGaveta");
            str.Append("          ,[moValor] = @moValor");
            str.Append("          ,[teObservacoes] = @teObservacoes");
            str.Append("          ,[inFilial] = @inFilial");
            str.Append("          ,[teNatureza] = @teNatureza");
            str.Append("		WHERE inCodigo = @inCodigo");


            List<ParametrosSql> parametros = new List<ParametrosSql>();
            parametros.Add(new ParametrosSql("@inCodigo", modelo.inCodigo));
            parametros.Add(new ParametrosSql("@teDocumento_Tipo", modelo.teDocumento_Tipo));
            // Several integer fields go in as strings, leaving the conversion to the column types
            // to the database.
            parametros.Add(new ParametrosSql("@inDocumento_Numero", modelo.inDocumento_Numero.ToString()));
            parametros.Add(new ParametrosSql("@dhData", modelo.dhData));
            parametros.Add(new ParametrosSql("@inOperador", modelo.inOperador.ToString()));
            parametros.Add(new ParametrosSql("@inGaveta", modelo.inGaveta.ToString()));
            parametros.Add(new ParametrosSql("@moValor", modelo.moValor));
            parametros.Add(new ParametrosSql("@teObservacoes", modelo.teObservacoes));
            parametros.Add(new ParametrosSql("@inFilial", modelo.inFilial.ToString()));
            parametros.Add(new ParametrosSql("@teNatureza", modelo.teNatureza));


            try
            {
                coneccao.SetExecuta(str.ToString(), parametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {

                // Unlike AdicionaRegisto, this message carries no 'Erro - ' prefix.
                saiMensagem = ex.Message;
                return false;

            }

           
        }

    }

}
