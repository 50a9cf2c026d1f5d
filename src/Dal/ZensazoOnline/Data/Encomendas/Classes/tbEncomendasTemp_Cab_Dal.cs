/*
 * Reads, creates and deletes rows of the header table tbEncomendasTemp_Cab through one Connection
 * built from the database name given to the constructor. DevolveRegistos loads its SELECT from a
 * text file via QueryPrincipal and fills marker words in that text with optional AND conditions,
 * then turns each returned row into a tbEncomendasTemp_Cab_Model. NovoCabecalho and ApagaRegisto
 * build fixed parameterised statements and report through a bool plus an out message, catching any
 * exception from execution.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Dal.GestocOnline.Data.Encomendas.Interfaces;
using Dal.GestocOnline.Model.Encomendas;

namespace Dal.ZensazoOnline.Data.Encomendas.Classes
{
    public class tbEncomendasTemp_Cab_Dal : ItbEncomendasTemp_Cab_Dal
    {
        #region Varibaveis
        /// <summary>
        /// Built once in the constructor and shared by every statement this instance runs.
        /// </summary>
        Connection coneccao;
        #endregion

        public tbEncomendasTemp_Cab_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole text of the file at the given path, used unchanged as the SQL
        /// template, so the shape of the query lives in that file rather than in this class.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder sql = new StringBuilder();
            StreamReader sr = new StreamReader(ficheiro);

            sql.Append(sr.ReadToEnd());

            sr.Close();

            return sql.ToString();
        }

        public List<tbEncomendasTemp_Cab_Model> DevolveRegistos(int idCabecalho, int idCliente, int idArmazem, string utilizador, string tipoDocumento, string ficheiro)
        {
            string sql = "";
            List<Connection.ParametrosSql> parametrosSql = new List<Connection.ParametrosSql>();

            string strsql = QueryPrincipal(ficheiro);

            if (idCabecalho > 0)
            {
                // sql keeps growing across the checks, so each later marker receives every
                // condition added before it: with idCabecalho 5 and idCliente 7 the @IdCliente
                // marker becomes '   AND Id= @IdCabecalho   AND IdCliente= @IdCliente', repeating
                // the Id test. The inserted text keeps its @ name so the value still goes in as a
                // parameter.
                sql += $"   AND Id= @IdCabecalho";
                strsql = strsql.Replace("@IdCabecalho", sql);

                parametrosSql.Add(new Connection.ParametrosSql("@IdCabecalho", idCabecalho));
            }
            else
            {
                strsql = strsql.Replace("@IdCabecalho", "");
            }

            if (idCliente > 0)
            {
                sql += $"   AND IdCliente= @IdCliente";
                strsql = strsql.Replace("@IdCliente", sql);

                parametrosSql.Add(new Connection.ParametrosSql("@IdCliente", idCliente));
            }
            else
            {
                strsql = strsql.Replace("@IdCliente", "");
            }

            if (idArmazem > 0)
            {
                sql += $"   AND IdArmazem= @IdArmazem";
                strsql = strsql.Replace("@IdArmazem", sql);

                parametrosSql.Add(new Connection.ParametrosSql("@IdArmazem", idArmazem));
            }
            else
            {
                strsql = strsql.Replace("@IdArmazem", "");
            }

            if (!string.IsNullOrEmpty(utilizador))
            {
                sql += $"   AND Utilizador= @Utilizador";
                strsql = strsql.Replace("@Utilizador", sql);

                parametrosSql.Add(new Connection.ParametrosSql("@Utilizador", utilizador));
            }
            else
            {
                strsql = strsql.Replace("@Utilizador", "");
            }

            if (!string.IsNullOrEmpty(tipoDocumento))
            {
                sql += $"   AND TipoDocumento= @TipoDocumento";
                strsql = strsql.Replace("@TipoDocumento", sql);

                parametrosSql.Add(new Connection.ParametrosSql("@TipoDocumento", tipoDocumento));
            }
            else
            {
                strsql = strsql.Replace("@TipoDocumento", "");
            }

            // Only the first table of the result is read, and every DataRow becomes one model
            // through the model's constructor.
            var tabela = coneccao.GetRegistos(strsql, parametrosSql);
            var registos = tabela.Tables[0]
                .AsEnumerable().Select(tabelaCell =>
                {
                    return new tbEncomendasTemp_Cab_Model(tabelaCell);
                }).ToList();

            return registos;
        }

        /// <summary>
        /// On success saiId holds the new key and saiMensagem is 'OK'; on any exception saiMensagem
        /// is 'Erro - ' plus the exception message, saiId is 0 and the result is false.
        /// </summary>
        public bool NovoCabecalho(tbEncomendasTemp_Cab_Model cabecalhoModel, out int saiId, out string saiMensagem)
        {
            string sql = "";
            sql += $"INSERT INTO tbEncomendasTemp_Cab ";
            sql += $"( ";
            sql += $"     Utilizador ";
            sql += $"    , IdCliente ";
            sql += $"    , TipoDocumento ";
            sql += $"    , Nome ";
            sql += $"    , Morada ";
            sql += $"    , LocalidadePostal ";
            sql += $"    , CodigoPostal ";
            sql += $"    , Nif ";
            sql += $"    , IdTipo ";
            sql += $"    , IdVendedor ";
            sql += $"    , IdArmazem ";
            sql += $") ";
            sql += $"VALUES ";
            sql += $"( ";
            sql += $"     @Utilizador ";
            sql += $"    , @IdCliente ";
            sql += $"    , @TipoDocumento ";
            sql += $"    , @Nome ";
            sql += $"    , @Morada ";
            sql += $"    , @LocalidadePostal ";
            sql += $"    , @CodigoPostal ";
            sql += $"    , @Nif ";
            sql += $"    , @IdTipo ";
            sql += $"    , @IdVendedor ";
            sql += $"    , @IdArmazem ";
            sql += $")";

            List<Connection.ParametrosSql> parametrosSql = new List<Connection.ParametrosSql>();
            parametrosSql.Add(new Connection.ParametrosSql("@Utilizador", cabecalhoModel.Utilizador));
            parametrosSql.Add(new Connection.ParametrosSql("@IdCliente", cabecalhoModel.IdCliente));
            parametrosSql.Add(new Connection.ParametrosSql("@TipoDocumento", cabecalhoModel.TipoDocumento));
            parametrosSql.Add(new Connection.ParametrosSql("@Nome", cabecalhoModel.Nome));
            parametrosSql.Add(new Connection.ParametrosSql("@Morada", cabecalhoModel.Morada));
            parametrosSql.Add(new Connection.ParametrosSql("@LocalidadePostal", cabecalhoModel.LocalidadePostal));
            parametrosSql.Add(new Connection.ParametrosSql("@CodigoPostal", cabecalhoModel.CodigoPostal));
            parametrosSql.Add(new Connection.ParametrosSql("@Nif", cabecalhoModel.Nif));
            parametrosSql.Add(new Connection.ParametrosSql("@IdTipo", cabecalhoModel.IdTipo));
            parametrosSql.Add(new Connection.ParametrosSql("@IdVendedor", cabecalhoModel.IdVendedor));
            parametrosSql.Add(new Connection.ParametrosSql("@IdArmazem", cabecalhoModel.IdArmazem));

            try
            {
                // SCOPE_IDENTITY() gives the identity value created by this INSERT in the same
                // batch, and SetExecuta's int result is taken as that new Id.
                sql += "; SELECT SCOPE_IDENTITY() AS [SCOPE_IDENTITY]; ";
                int save = coneccao.SetExecuta(sql, parametrosSql);

                saiMensagem = "OK";

                saiId = save;
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;

                saiId = 0;
                return false;
            }
        }

        /// <summary>
        /// SetExecuta's result is ignored, so true means only that no exception occurred, also when
        /// no row had that Id; rows in tbEncomendasTemp_Lin are not touched here.
        /// </summary>
        public bool ApagaRegisto(int idCabecalho, out string saiMensagem)
        {
            string sql = "";
            sql = $"DELETE FROM tbEncomendasTemp_Cab WHERE Id=@Id";

            List<Connection.ParametrosSql> parametrosSql = new List<Connection.ParametrosSql>();
            parametrosSql.Add(new Connection.ParametrosSql("@Id", idCabecalho));

            try
            {
                coneccao.SetExecuta(sql.ToString(), parametrosSql);

                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

    }
}
