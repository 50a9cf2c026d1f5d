/*
 * Reads, inserts, updates and deletes rows of the tbFiliais_Objetivos table through one Connection
 * built from the database name passed to the constructor. Reads take their SQL text from a file
 * whose @inCodigo marker is either swapped for a code filter or removed, and each result row
 * becomes a tbFiliais_Objetivos_Model. Writes use fixed SQL with named parameters taken from the
 * model. Each write catches any exception from the database and reports it as false plus the
 * exception message, or true plus "OK".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Model.Gestoc;
using static Dal.Connection;
using System.Data;
using System.IO;


namespace Dal.Zensazo
{
    public class tbFiliais_Objetivos_Dal
    {
        /// <summary>
        /// Shared by every query and command in this class, so all of them run against the database
        /// chosen in the constructor.
        /// </summary>
        private Connection coneccao;

        public tbFiliais_Objetivos_Dal(string bd)
        {
            coneccao = new Connection(bd);
        }

        internal string QueryPrincipal(string ficheiro)
        {
            StringBuilder Query = new StringBuilder();
            StreamReader SR = new StreamReader(ficheiro);
            Query.Append(SR.ReadToEnd());
            SR.Close();
            return Query.ToString();
        }



        //Devolve o registo escolhido pelo seu Id
        /// retorna todos os registos dependendo do codigo enviado
        public List<tbFiliais_Objetivos_Model> DevolveRegisto(int inCodigo,string ficheiro)
        {
            List<ParametrosSql> listaParametros = new List<ParametrosSql>();
            string Query = QueryPrincipal(ficheiro);

            string queryParcial = "";
            // A code of zero or less means no filter, so every row the template selects is
            // returned.
            if (inCodigo > 0)
            {
                queryParcial = @"   AND inCodigo= @inCodigo ";
                // Replace swaps every occurrence of the marker, so the template must hold the
                // literal @inCodigo exactly where the extra condition belongs. The inserted text
                // still contains @inCodigo, now as a real SQL parameter; for code 5, it becomes
                // "AND inCodigo= @inCodigo" with the parameter value "5".
                Query = Query.Replace("@inCodigo", queryParcial);
                listaParametros.Add(new ParametrosSql("@inCodigo", inCodigo.ToString()));
            }
            else
            {
                // Removing the marker leaves valid SQL only if the template's clause stands on its
                // own without the AND condition.
                Query = Query.Replace("@inCodigo", "");
            }


            DataSet dados = coneccao.GetRegistos(Query, listaParametros);


            // Only the first result table is read; each row is passed to the model's constructor,
            // and an empty table yields an empty list.
            var lista = dados.Tables[0].AsEnumerable().Select(tabela => { return new tbFiliais_Objetivos_Model(tabela); }).ToList();

            return lista;
        }


        /// <summary>
        /// Adiciona um novo registo na Base de Dados retornando true ou false consoante o sucesso
        /// </summary>
        public bool AdicionaRegisto(tbFiliais_Objetivos_Model modelo, out string saiMensagem)
        {
            saiMensagem = "";
            string Query = "";
            // This runs outside the try block, so if the value cannot be parsed as an integer, the
            // exception reaches the caller instead of being turned into false.
            modelo.inCodigo = GetMaxInCodigo();

            // The new code is computed inside the INSERT as MAX+1, or 1 on an empty table. UPDLOCK
            // with HOLDLOCK keeps the rows read for that MAX locked until the statement ends.
            // OUTPUT returns the stored code as a one-row result.
            Query = @" INSERT INTO tbFiliais_Objetivos (inCodigo, byFilial,loTempo,moValor,inAno,inMes,inArtigo_Grupo,inFamilia,inSubfamilia,inMarca,nuQuantidade) " +
                @" OUTPUT INSERTED.inCodigo SELECT ISNULL(MAX(inCodigo),0) + 1,@byFilial, @loTempo, @moValor,@inAno,@inMes,@inArtigo_Grupo,@inFamilia,@inSubfamilia,@inMarca,@nuQuantidade FROM tbFiliais_Objetivos WITH (UPDLOCK, HOLDLOCK) ";




            List<ParametrosSql> listaParametros = new List<ParametrosSql>();
            listaParametros.Add(new ParametrosSql("@byFilial", modelo.byFilial));
            listaParametros.Add(new ParametrosSql("@loTempo", modelo.loTempo));
            listaParametros.Add(new ParametrosSql("@moValor", modelo.moValor));
            listaParametros.Add(new ParametrosSql("@inAno", modelo.inAno));
            listaParametros.Add(new ParametrosSql("@inMes", modelo.inMes));
            listaParametros.Add(new ParametrosSql("@inArtigo_Grupo", modelo.inArtigo_Grupo));
            listaParametros.Add(new ParametrosSql("@inFamilia", modelo.inFamilia));
            listaParametros.Add(new ParametrosSql("@inSubfamilia", modelo.inSubfamilia));
            listaParametros.Add(new ParametrosSql("@inMarca", modelo.inMarca));
            listaParametros.Add(new ParametrosSql("@inCodigo", modelo.inCodigo));
            listaParametros.Add(new ParametrosSql("@nuQuantidade", modelo.nuQuantidade));

            try
            {
                // The code read back from OUTPUT replaces the one set earlier, so after success
                // the model holds the code actually written.
                modelo.inCodigo = Convert.ToInt32(coneccao.GetRegistos(Query, listaParametros).Tables[0].Rows[0][0]);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception x)
            {
                saiMensagem = x.Message;
                return false;
            }

        }

        /// <summary>
        /// Altera os dados de um registo e retorna true ou false consoante o sucesso
        /// </summary>
        public bool AlteraRegisto(tbFiliais_Objetivos_Model modelo, out string saiMensagem)
        {


            string Query = "";
            // Every listed column is overwritten with the model's values, so the model must be
            // fully filled, not just the changed fields; the row is matched by inCodigo.
            Query = @" UPDATE tbFiliais_Objetivos SET moValor=@moValor,byFilial=@byFilial,inAno=@inAno,inMes=@inMes,loTempo=@loTempo,inArtigo_Grupo=@inArtigo_Grupo,inFamilia=@inFamilia,inSubfamilia=@inSubfamilia,inMarca=@inMarca,nuQuantidade=@nuQuantidade WHERE inCodigo=@inCodigo ";

            List<ParametrosSql> listaParametros = new List<ParametrosSql>();
            listaParametros.Add(new ParametrosSql("@byFilial", modelo.byFilial));
            listaParametros.Add(new ParametrosSql("@loTempo", modelo.loTempo));
            listaParametros.Add(new ParametrosSql("@moValor", modelo.moValor));
            listaParametros.Add(new ParametrosSql("@inAno", modelo.inAno));
            listaParametros.Add(new ParametrosSql("@inMes", modelo.inMes));
            listaParametros.Add(new ParametrosSql("@inArtigo_Grupo", modelo.inArtigo_Grupo));
            listaParametros.Add(new ParametrosSql("@inFamilia", modelo.inFamilia));
            listaParametros.Add(new ParametrosSql("@inSubfamilia", modelo.inSubfamilia));
            listaParametros.Add(new ParametrosSql("@inMarca", modelo.inMarca));
            listaParametros.Add(new ParametrosSql("@inCodigo", modelo.inCodigo));
            listaParametros.Add(new ParametrosSql("@nuQuantidade", modelo.nuQuantidade));


            try
            {
                coneccao.SetExecuta(Query.ToString(), listaParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception x)
            {
                saiMensagem = x.Message;
                return false;
            }

        }

        /// <summary>
        /// Apaga o registo segundo o id e retorna true ou false consoante o sucesso
        /// </summary>
        public bool ApagaRegisto(tbFiliais_Objetivos_Model modelo, out string saiMensagem)
        {

            string Query = "";

            // Only the model's inCodigo is used; the other fields are ignored.
            Query = @" DELETE FROM tbFiliais_Objetivos  WHERE inCodigo=@inCodigo ";

            List<ParametrosSql> listaParametros = new List<ParametrosSql>();
            listaParametros.Add(new ParametrosSql("@inCodigo", modelo.inCodigo));



            try
            {
                coneccao.SetExecuta(Query.ToString(), listaParametros);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception x)
            {
                saiMensagem = x.Message;
                return false;
            }

        }

        /// Retorna o próximo ID a ser inserido

        private int GetMaxInCodigo()
        {
            // On an empty table ISNULL yields 0, so the result is 1; otherwise it is the highest
            // existing code plus one.
            return int.Parse(coneccao.GetValor(@"SELECT ISNULL(MAX(inCodigo),0) from tbFiliais_Objetivos")) + 1;
        }

    }
}
