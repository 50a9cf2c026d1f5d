/*
 * Reads, inserts, updates and deletes the service items attached to a document in
 * tbWeb_ServicoItemOR. DevolveRegistos fills a SQL template file with optional filters.
 * GetServicosOR runs a fixed query for one document that adds each item's upper-cased group name
 * and a linked dossier key. AdicionaRegisto copies catalogue data from tbWeb_ServicoItem by
 * reference, numbers the item after the document's last one and returns the new identity, while
 * update and delete work on the row Id. All SQL goes through the Connection made in the
 * constructor, and write errors come back as messages rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    public class tbWeb_ServicoItemOR_Dal
    {
        /// <summary>
        /// Connection built from the constructor's database name and shared by every method of the
        /// instance.
        /// </summary>
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public tbWeb_ServicoItemOR_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Devolve o texto do ficheiro como string
        /// </summary>
        /// <param name="ficheiro">endereço Path.Combine(HttpRuntime.AppDomainAppPath, "eCommerce", "Documento_Consultar_AutorizaParcial.sql");</param>
        /// <returns>string</returns>
        internal string QueryPrincipal(string ficheiro)
        {
            // Reads the entire template file; a relative path resolves against the working
            // directory and a missing file throws to the caller.
            StringBuilder query = new StringBuilder();
            StreamReader readFile = new StreamReader(ficheiro);
            query.Append(readFile.ReadToEnd());
            readFile.Close();
            return query.ToString();
        }
        /// <summary>
        /// Devolve os detalhes da tbWeb_ServicoItemOR
        /// </summary>
        public List<tbWeb_ServicoItemOR_Model> DevolveRegistos(int id, string docTipo, int docNum, string referencia, string ficheiro)
        {
            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            StringBuilder query = new StringBuilder();

            #region Query
            // The template must carry the tokens @Id, @docNum, @docTipo and @referencia, in this
            // exact case, wherever an AND condition may be added; the replacements below run in
            // that order over every occurrence.
            query.Append(QueryPrincipal(ficheiro));

            //Id
            if (id > 0)
            {
                // A positive id adds an equality filter on the primary key; zero or negative
                // removes the token and leaves the query unfiltered by id.
                query.Replace("@Id", " AND tbWeb_ServicoItemOR.Id = @Id");
                listaParams.Add(new Connection.ParametrosSql("@Id", id));
            }
            else
            {
                query.Replace("@Id", "");
            }

            //Servico Numero
            if (docNum > 0)
            {
                // Example: docNum 3052 becomes ' AND tbWeb_ServicoItemOR.docNum = @docNum' with
                // parameter '3052'; zero or less removes the token.
                query.Replace("@docNum", " AND tbWeb_ServicoItemOR.docNum = @docNum");
                listaParams.Add(new Connection.ParametrosSql("@docNum", docNum.ToString()));
            }
            else
            {
                query.Replace("@docNum", "");
            }

            //Servico Tipo
            if (!String.IsNullOrEmpty(docTipo))
            {
                // Null or empty docTipo drops this filter; together with docNum it narrows the
                // result to one document's items.
                query.Replace("@docTipo", " AND tbWeb_ServicoItemOR.docTipo = @docTipo");
                listaParams.Add(new Connection.ParametrosSql("@docTipo", docTipo));
            }
            else
            {
                query.Replace("@docTipo", "");
            }

            //Referencia
            if (!String.IsNullOrEmpty(referencia))
            {
                // Null or empty referencia drops this filter; otherwise only items with exactly
                // this reference are kept.
                query.Replace("@referencia", " AND tbWeb_ServicoItemOR.referencia = @referencia");
                listaParams.Add(new Connection.ParametrosSql("@referencia", referencia));
            }
            else
            {
                query.Replace("@referencia", "");
            }

            #endregion


            // First result table only, each row built by the model's DataRow constructor; no match
            // gives an empty list.
            return coneccao.GetRegistos(query.ToString(), listaParams).Tables[0].AsEnumerable().
                Select(tabela => new tbWeb_ServicoItemOR_Model(tabela)).ToList();
        }

        /// <summary>
        /// Returns all items of one document with their catalogue group and any dossier file key;
        /// unlike DevolveRegistos, both arguments are always bound as filters, so there is no
        /// unfiltered case.
        /// </summary>
        public List<tbWeb_ServicoItemOR_Model> GetServicosOR(string docTipo, int docNum)
        {
            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            listaParams.Add(new Connection.ParametrosSql("@docTipo", docTipo));
            listaParams.Add(new Connection.ParametrosSql("@docNum", docNum.ToString()));
            StringBuilder query = new StringBuilder();
            // sio.* supplies the item columns; because of the left joins, Grupo is NULL when the
            // item has no catalogue entry or group, and Ficheiro falls back to ''.
            query.Append("select sio.*,upper(sg.Designacao) as Grupo, isnull(dc.teChave,'') as Ficheiro");
            query.Append("               from tbWeb_ServicoItemOR sio");
            query.Append("               left join tbWeb_ServicoItem si");
            query.Append("                   on sio.IdServico=si.id ");
            query.Append("                   left join tbWeb_ServicoGrupo sg ");
            query.Append("                       on si.IdGrupo=sg.Id ");
            query.Append("                       left join tbDossier_Conteudo dc ");
            // Dossier content is joined only when CodigoTransacao is longer than one character;
            // several matching dossier rows repeat the same item once per row.
            query.Append("                           on sio.CodigoTransacao=dc.teOrigem and len(sio.CodigoTransacao)>1 ");
            query.Append("                           where sio.doctipo= @docTipo and sio.docnum= @docNum");
            // Columns are mapped by name: DocNum, Id and IdServico are read as int and Ordem as
            // short, so a NULL in any of them, or a different column type, makes Field throw; the
            // string columns accept NULL.
            return coneccao.GetRegistos(query.ToString(), listaParams).Tables[0].AsEnumerable().
                Select(t => new tbWeb_ServicoItemOR_Model
                {
                    nmCodigoTransacao = t.Field<string>("CodigoTransacao"),
                    Designacao = t.Field<string>("Designacao"),
                    DocNum = (int)t.Field<int>("DocNum"),
                    DocTipo = (string)t.Field<string>("DocTipo"),
                    Estado = (string)t.Field<string>("Estado"),
                    Id = (int)t.Field<int>("Id"),
                    IdServico = (int)t.Field<int>("IdServico"),
                    Ordem = t.Field<short>("Ordem"),
                    Referencia = (string)t.Field<string>("Referencia"),
                    ReferenciaGestoc = t.Field<string>("ReferenciaGestoc"),
                    nmGrupo = t.Field<string>("Grupo"),
                    Observacao = t.Field<string>("Observacao"),
                    nmFicheiro= t.Field<string>("Ficheiro")
            }).ToList();
        }

        /// <summary>
        /// Inserts one item and returns its new identity Id, or 0 on failure; on success
        /// saiMensagem is '1' rather than 'OK'.
        /// </summary>
        public int AdicionaRegisto(tbWeb_ServicoItemOR_Model modelo, out string saiMensagem)
        {
            int idOR;
            saiMensagem = "0";

            #region Query

            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO tbWeb_ServicoItemOR");
            query.Append("      (");
            query.Append("           [IdServico]");
            query.Append("		    ,[DocTipo]");
            query.Append("          ,[DocNum]");
            query.Append("		    ,[Referencia]");
            query.Append("		    ,[Designacao]");
            query.Append("		    ,[Estado]");
            query.Append("		    ,[CodigoTransacao]");
            query.Append("		    ,[ReferenciaGestoc]");
            query.Append("		    ,[Ativo]");
            query.Append("		    ,[DataCriacao]");
            query.Append("		    ,[UtilizadorCriacao]");
            query.Append("		    ,[DataAlteracao]");
            query.Append("		    ,[UtilizadorAlteracao]");
            query.Append("		    ,[Ordem]");
            query.Append("		    ,[Observacao]");
            query.Append("		)");
            query.Append("      VALUES");
            query.Append("         (");
            // IdServico, Designacao and ReferenciaGestoc are copied from the catalogue row with
            // the same Referencia; no match stores NULL, and more than one match makes SQL Server
            // raise an error that ends in the catch below.
            query.Append("		        (SELECT Id FROM tbWeb_ServicoItem WHERE Referencia = @Referencia)");
            query.Append("		       ,@DocTipo");
            query.Append("		       ,@DocNum");
            query.Append("		       ,@Referencia");
            query.Append("             ,(SELECT Designacao FROM tbWeb_ServicoItem WHERE Referencia=@Referencia)");
            // New items always start with Estado 'Criado' and Ativo 1.
            query.Append("		       ,'Criado'");
            query.Append("		       ,@CodigoTransacao");
            query.Append("             ,(SELECT ReferenciaGestoc FROM tbWeb_ServicoItem WHERE Referencia=@Referencia)");
            query.Append("		       ,1");
            query.Append("		       ,GETDATE()");
            query.Append("		       ,@UtilizadorCriacao");
            query.Append("		       ,GETDATE()");
            query.Append("		       ,@UtilizadorAlteracao");
            // Ordem continues the document's numbering: with existing orders 1, 2 and 3 the new
            // item gets 4, and the first item of a document gets ISNULL(NULL,0)+1 = 1.
            query.Append("             ,(SELECT ISNULL(MAX(Ordem),0) + 1 FROM tbWeb_ServicoItemOR WHERE DocTipo = @DocTipo AND DocNum = @DocNum)");
            query.Append("             ,@Observacao");
            query.Append("         )");

            #endregion

            #region Parametros

            // CodigoTransacao and both users fall back to '' when null; Observacao is passed as it
            // is.
            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>()
            {
                new Connection.ParametrosSql("@DocTipo", modelo.DocTipo),
                new Connection.ParametrosSql("@DocNum", modelo.DocNum.ToString()),
                new Connection.ParametrosSql("@Referencia", modelo.Referencia),
                new Connection.ParametrosSql("@CodigoTransacao", (modelo.CodigoTransacao ?? "")),
                new Connection.ParametrosSql("@UtilizadorCriacao", (modelo.UtilizadorCriacao ?? "")),
                new Connection.ParametrosSql("@UtilizadorAlteracao", (modelo.UtilizadorAlteracao ?? "")),
                new Connection.ParametrosSql("@Observacao", modelo.Observacao)
            };

            #endregion

            try
            {
                // SELECT SCOPE_IDENTITY() is appended to the same batch, so the first cell of the
                // first table is the Id generated by this insert, converted to int.
                idOR = Convert.ToInt32(coneccao.GetRegistos(query.ToString() + " SELECT SCOPE_IDENTITY()", listaParams).Tables[0].Rows[0][0]);
                saiMensagem = "1";
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                // 0 marks failure for the caller, alongside the error text in saiMensagem.
                idOR = 0;
            }

            return idOR;
        }

        /// <summary>
        /// Updates Estado, Observacao, CodigoTransacao and the change audit of one item by Id;
        /// unlike the other writes here, DataAlteracao comes from the model, not from GETDATE().
        /// </summary>
        public bool AtualizaRegisto(tbWeb_ServicoItemOR_Model modelo, out string saiMensagem)
        {
            saiMensagem = "0";

            #region Query

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE tbWeb_ServicoItemOR");
            query.Append("      SET");
            query.Append("           Estado = @Estado");
            query.Append("          ,Observacao = @Observacao");
            query.Append("          ,CodigoTransacao = @CodigoTransacao");
            query.Append("		    ,UtilizadorAlteracao = @UtilizadorAlteracao");
            query.Append("          ,DataAlteracao = @DataAlteracao");
            query.Append("      WHERE Id = @Id");

            #endregion

            #region Parametros

            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            listaParams.Add(new Connection.ParametrosSql("@Id", modelo.Id.ToString()));
            listaParams.Add(new Connection.ParametrosSql("@Estado", modelo.Estado));
            listaParams.Add(new Connection.ParametrosSql("@Observacao", modelo.Observacao));
            listaParams.Add(new Connection.ParametrosSql("@CodigoTransacao", modelo.CodigoTransacao));
            listaParams.Add(new Connection.ParametrosSql("@UtilizadorAlteracao", modelo.UtilizadorAlteracao));
            // The date is sent as text in yyyy-MM-dd HH:mm:ss form, so fractions of a second are
            // dropped.
            listaParams.Add(new Connection.ParametrosSql("@DataAlteracao", modelo.DataAlteracao.ToString("yyyy-MM-dd HH:mm:ss")));


            #endregion

            try
            {
                this.coneccao.SetExecuta(query.ToString(), listaParams);                
                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the item with this Id, returning true with 'OK' or false with 'Erro - ' and the
        /// exception message.
        /// </summary>
        public bool ApagaRegisto(int Id, out string saiMensagem)
        {
            saiMensagem = "0";

            string query = "DELETE FROM tbWeb_ServicoItemOR WHERE Id = @Id";

            List<Connection.ParametrosSql> listaParams = new List<Connection.ParametrosSql>();
            listaParams.Add(new Connection.ParametrosSql("@Id", Id.ToString()));

            try
            {
                this.coneccao.SetExecuta(query, listaParams);

                saiMensagem = "OK";
                return true;
            }
            catch (Exception e)
            {
                saiMensagem = "Erro - " + e.Message;
                return false;
            }
        }
    }
}
