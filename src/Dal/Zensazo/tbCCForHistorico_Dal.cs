/*
 * Reads and inserts rows of tbCCForHistorico through one Connection shared by the instance.
 * DevolveRegistos reads a SQL template from a file and fills each of its marker tokens
 * (@inCliente, @byFilial, @teDocTipo, @dataInicio, @dataFim, @teDescricaoIdDocTbFiles, @paginado)
 * with a filter clause plus its parameters, or with nothing. It can add OFFSET/FETCH paging and
 * turns the first result table into tbCCForHistorico_Model objects. AdicionaRegisto sends one
 * INSERT for the full column list and computes inOrdem inside the statement. GetMaxInCodigo
 * separately reads the next inOrdem, and AdicionaRegisto calls it before building the insert.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Model.Gestoc;
using System.Data;
using System.Linq;
using System.IO;

namespace Dal.Zensazo
{
    public class tbCCForHistorico_Dal
    {
        /// <summary>
        /// Created once in the constructor and used by every query of this instance.
        /// </summary>
        private Connection coneccao;

        public tbCCForHistorico_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Returns the whole file as text. The using block disposes the reader even when ReadToEnd
        /// throws.
        /// </summary>
        internal string QueryPrincipal(string ficheiro)
        {
            var sb = new StringBuilder();

            using (var sr = new StreamReader(ficheiro))
            {
                sb.Append(sr.ReadToEnd());
                sr.Close();
                return sb.ToString();                
            }
        }

        /// <summary>
        /// Each filter applies on its own. A non-positive inCliente or idFilial, an empty tiposDoc,
        /// a null or MinValue date, or an empty idDocTbFiles removes its marker. tiposDoc must not
        /// be null, because Any is called on it. Nothing here is caught, so file and database
        /// errors reach the caller. saiQuery receives the final SQL text with parameter names in
        /// place, not their values.
        /// </summary>
        public List<tbCCForHistorico_Model> DevolveRegistos(int inCliente,
                    List<string> tiposDoc,
                    DateTime? dataInicio,
                    DateTime? dataFim,
                    int idFilial,
                    int? pagina,
                    int? numeroRegistos,
                    string ficheiro,
                    string idDocTbFiles,
                    out string saiQuery)
        {
            var filtro = "";
            var parametros = new List<Connection.ParametrosSql>();
            var query = this.QueryPrincipal(ficheiro);

            // The marker and the parameter share the name @inCliente, but the clause compares
            // against the inFornecedor column. The parameter is bound only when the clause is
            // inserted.
            if (inCliente > 0)
            {
                filtro = "   AND tbCCForHistorico.inFornecedor = @inCliente ";
                query = query.Replace("@inCliente", filtro);
                parametros.Add(new Connection.ParametrosSql("@inCliente", inCliente));
            }
            else
            {
                query = query.Replace("@inCliente", "");
            }

            if (idFilial > 0)
            {
                filtro = "   AND tbCCForHistorico.byFilial = @byFilial ";
                query = query.Replace("@byFilial", filtro);
                parametros.Add(new Connection.ParametrosSql("@byFilial", idFilial));
            }
            else
            {
                query = query.Replace("@byFilial", "");
            }

            // Builds one numbered parameter per type. For example, ["FT","NC"] gives " AND
            // tbCCForHistorico.teDocTipo IN (@tipoDoc0,@tipoDoc1) ", binding FT and NC. A null
            // item is bound as an empty string.
            if (tiposDoc.Any())
            {
                filtro = " AND tbCCForHistorico.teDocTipo IN (";
                var sb = new StringBuilder();

                sb.Append(filtro);
                var indice = 0;
                foreach (var item in tiposDoc)
                {
                    sb.Append(string.Format("@tipoDoc{0},", indice));
                    parametros.Add(new Connection.ParametrosSql("@tipoDoc" + indice, item ?? ""));
                    indice++;
                }

                filtro = sb.ToString();
                // Removes the trailing comma left by the loop and closes the list. The list is
                // non-empty here, so there is always a comma to remove.
                filtro = filtro.Substring(0, filtro.Length - 1) + ") ";
                query = query.Replace("@teDocTipo", filtro);
            }
            else
            {
                query = query.Replace("@teDocTipo", "");
            }

            // A null date and DateTime.MinValue both mean no lower bound. When a bound is given it
            // is inclusive.
            if(dataInicio != null && dataInicio != DateTime.MinValue)
            {
                filtro = "   AND tbCCForHistorico.dhDatEmissao >= @dataInicio ";
                query = query.Replace("@dataInicio", filtro);
                parametros.Add(new Connection.ParametrosSql("@dataInicio", dataInicio));
            }
            else
            {
                query = query.Replace("@dataInicio", "");
            }

            // Works the same way as the start date for the inclusive upper bound. When neither
            // date is given, dhDatEmissao is not filtered at all.
            if(dataFim != null && dataFim != DateTime.MinValue)
            {
                filtro = "   AND tbCCForHistorico.dhDatEmissao <= @dataFim ";
                query = query.Replace("@dataFim", filtro);
                parametros.Add(new Connection.ParametrosSql("@dataFim", dataFim));
            }
            else
            {
                query = query.Replace("@dataFim", "");
            }
            // Matches idDocTbFiles anywhere inside teDescricao. The % wildcards are joined in SQL,
            // so the value itself stays a bound parameter.
            if (!String.IsNullOrEmpty(idDocTbFiles))
            {
                filtro = " AND tbCCForHistorico.teDescricao LIKE '%'+@teDescricaoIdDocTbFiles+'%' ";
                query = query.Replace("@teDescricaoIdDocTbFiles", filtro);
                parametros.Add(new Connection.ParametrosSql("@teDescricaoIdDocTbFiles", idDocTbFiles));
            }
            else
            {
                query = query.Replace("@teDescricaoIdDocTbFiles", "");
            }

            // Paging happens only when both the page and the size are positive, and pages count
            // from 1. For example, pagina 3 and numeroRegistos 20 give offset (3-1)*20 = 40, which
            // fetches rows 41 to 60. OFFSET/FETCH is added at the very end of the template, and
            // SQL Server accepts it only after an ORDER BY.
            if(pagina != null && pagina > 0 && numeroRegistos != null && numeroRegistos > 0)
            {
                pagina = pagina - 1;
                int offset = (int)pagina * (int)numeroRegistos;

                query += string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", offset, numeroRegistos);
                // On a paged query, each row carries the count of all matching rows before paging.
                // An unpaged query gets a constant 0 in the Total column instead.
                query = query.Replace("@paginado", "Total = COUNT(*) OVER()");
            }
            else
            {
                query = query.Replace("@paginado", "0 Total");
            }
            
            var rInfo = this.coneccao.GetRegistos(query, parametros);
            saiQuery = query;
            return rInfo.Tables[0].AsEnumerable().Select(tabela => new tbCCForHistorico_Model(tabela)).ToList();
        }

        /// <summary>
        /// Inserts one history row built from the model. model.inOrdem is set first from
        /// GetMaxInCodigo, but the stored inOrdem comes from the subquery inside the INSERT. So
        /// model.inOrdem only shows the maximum as it was read just before.
        /// </summary>
        public bool AdicionaRegisto(tbCCForHistorico_Model model, out String saiMensagem)
        {
            model.inOrdem = this.GetMaxInCodigo();
            
            StringBuilder sb = new StringBuilder();
            sb.Append(" INSERT INTO tbCCForHistorico");
            sb.Append(" (");
            sb.Append(" \t\t    teDocTipo");
            sb.Append(" \t\t    ,inDocNumero");
            sb.Append(" \t\t    ,teDocNumExterno");
            sb.Append(" \t\t    ,dhDatEmissao");
            sb.Append(" \t\t    ,dhDatVencimento");
            sb.Append(" \t\t    ,byConPagamento");
            sb.Append(" \t\t    ,inFornecedor");
            sb.Append(" \t\t    ,teDescricao");
            sb.Append(" \t\t    ,byFuncionario");
            sb.Append(" \t\t    ,inViatura");
            sb.Append(" \t\t    ,byRubrica");
            sb.Append(" \t\t    ,meImprimir");
            sb.Append(" \t\t    ,moCredito");
            sb.Append(" \t\t    ,moDebito");
            sb.Append(" \t\t    ,moBruto");
            sb.Append(" \t\t    ,moLiquido");
            sb.Append(" \t\t    ,loDesLiquido");
            sb.Append(" \t\t    ,nuDesPercentagem");
            sb.Append(" \t\t    ,moDesValor");
            sb.Append(" \t\t    ,moTotal");
            sb.Append(" \t\t    ,moValPago");
            sb.Append(" \t\t    ,moValor_Letras");
            sb.Append(" \t\t    ,loLiquidacao");
            sb.Append(" \t\t    ,loLiquidado");
            sb.Append(" \t\t    ,inOrdem");
            sb.Append(" \t\t    ,loLetras");
            sb.Append(" \t\t    ,teLetTipo");
            sb.Append(" \t\t    ,inLetNumero");
            sb.Append(" \t\t    ,teLetConta");
            sb.Append(" \t\t    ,byLetSeccao");
            sb.Append(" \t\t    ,byOperador_Numero");
            sb.Append(" \t\t    ,teOperador_Chave");
            sb.Append(" \t\t    ,teOperador_Nome");
            sb.Append(" \t\t    ,teValor_Extenso");
            sb.Append(" \t\t    ,teComplementar_Tipo");
            sb.Append(" \t\t    ,inComplementar_Numero");
            sb.Append(" \t\t    ,teContrapartida_Tipo");
            sb.Append(" \t\t    ,inContrapartida_Numero");
            sb.Append(" \t\t    ,dhData_Liquidacao");
            sb.Append(" \t\t    ,inTesouraria_Numero");
            sb.Append(" \t\t    ,byFilial");
            sb.Append(" \t\t    ,dhData_Execucao");
            sb.Append(" \t\t    ,loMensagem_Imprime");
            sb.Append(" \t\t    ,teDocumento_Fornecedor");
            sb.Append(" \t\t    ,inExportacao");
            sb.Append(" \t\t    ,loPredatados");
            sb.Append(" \t\t    ,loInapto");
            sb.Append(" \t\t    ,byTipo");
            sb.Append(" \t\t    ,inMoeda");
            sb.Append(" \t\t    ,nuCambio");
            sb.Append(" \t\t    ,dhData_Transferencia");
            sb.Append(" )");
            sb.Append(" VALUES");
            sb.Append(" (");
            sb.Append(" \t\t    @teDocTipo");
            sb.Append(" \t\t    ,@inDocNumero");
            sb.Append(" \t\t    ,@teDocNumExterno");
            sb.Append(" \t\t    ,@dhDatEmissao");
            sb.Append(" \t\t    ,@dhDatVencimento");
            sb.Append(" \t\t    ,@byConPagamento");
            sb.Append(" \t\t    ,@inFornecedor");
            sb.Append(" \t\t    ,@teDescricao");
            sb.Append(" \t\t    ,@byFuncionario");
            sb.Append(" \t\t    ,@inViatura");
            sb.Append(" \t\t    ,@byRubrica");
            sb.Append(" \t\t    ,@meImprimir");
            sb.Append(" \t\t    ,@moCredito");
            sb.Append(" \t\t    ,@moDebito");
            sb.Append(" \t\t    ,@moBruto");
            sb.Append(" \t\t    ,@moLiquido");
            sb.Append(" \t\t    ,@loDesLiquido");
            sb.Append(" \t\t    ,@nuDesPercentagem");
            sb.Append(" \t\t    ,@moDesValor");
            sb.Append(" \t\t    ,@moTotal");
            sb.Append(" \t\t    ,@moValPago");
            sb.Append(" \t\t    ,@moValor_Letras");
            sb.Append(" \t\t    ,@loLiquidacao");
            sb.Append(" \t\t    ,@loLiquidado");
            // UPDLOCK with HOLDLOCK keeps the read range locked for the statement's transaction,
            // so concurrent inserts take turns reading the maximum instead of sharing one. On an
            // empty table, ISNULL turns the missing maximum into 0 and the first row gets 1.
            sb.Append(" \t\t    ,(SELECT ISNULL(MAX(inOrdem),0) + 1 FROM tbCCForHistorico WITH (UPDLOCK, HOLDLOCK))");
            sb.Append(" \t\t    ,@loLetras");
            sb.Append(" \t\t    ,@teLetTipo");
            sb.Append(" \t\t    ,@inLetNumero");
            sb.Append(" \t\t    ,@teLetConta");
            sb.Append(" \t\t    ,@byLetSeccao");
            sb.Append(" \t\t    ,@byOperador_Numero");
            sb.Append(" \t\t    ,@teOperador_Chave");
            sb.Append(" \t\t    ,@teOperador_Nome");
            sb.Append(" \t\t    ,@teValor_Extenso");
            sb.Append(" \t\t    ,@teComplementar_Tipo");
            sb.Append(" \t\t    ,@inComplementar_Numero");
            sb.Append(" \t\t    ,@teContrapartida_Tipo");
            sb.Append(" \t\t    ,@inContrapartida_Numero");
            sb.Append(" \t\t    ,@dhData_Liquidacao");
            sb.Append(" \t\t    ,@inTesouraria_Numero");
            sb.Append(" \t\t    ,@byFilial");
            sb.Append(" \t\t    ,@dhData_Execucao");
            sb.Append(" \t\t    ,@loMensagem_Imprime");
            sb.Append(" \t\t    ,@teDocumento_Fornecedor");
            sb.Append(" \t\t    ,@inExportacao");
            sb.Append(" \t\t    ,@loPredatados");
            sb.Append(" \t\t    ,@loInapto");
            sb.Append(" \t\t    ,@byTipo");
            sb.Append(" \t\t    ,@inMoeda");
            sb.Append(" \t\t    ,@nuCambio");
            sb.Append(" \t\t    ,@dhData_Transferencia");
            sb.Append(" )");

            var query = sb.ToString();
            var parametros = new List<Connection.ParametrosSql>();

            // Each placeholder in the VALUES list needs a parameter with the same name here. A new
            // column needs an entry in the column list, in VALUES and in this list.
            parametros.Add(new Connection.ParametrosSql("@teDocTipo", model.teDocTipo));
            parametros.Add(new Connection.ParametrosSql("@inDocNumero", model.inDocNumero));
            parametros.Add(new Connection.ParametrosSql("@teDocNumExterno", model.teDocNumExterno));
            parametros.Add(new Connection.ParametrosSql("@dhDatEmissao", model.dhDatEmissao));
            parametros.Add(new Connection.ParametrosSql("@dhDatVencimento", model.dhDatVencimento));
            parametros.Add(new Connection.ParametrosSql("@byConPagamento", model.byConPagamento));
            parametros.Add(new Connection.ParametrosSql("@inFornecedor", model.inFornecedor));
            parametros.Add(new Connection.ParametrosSql("@teDescricao", model.teDescricao));
            parametros.Add(new Connection.ParametrosSql("@byFuncionario", model.byFuncionario));
            parametros.Add(new Connection.ParametrosSql("@inViatura", model.inViatura));
            parametros.Add(new Connection.ParametrosSql("@byRubrica", model.byRubrica));
            parametros.Add(new Connection.ParametrosSql("@meImprimir", model.meImprimir));
            parametros.Add(new Connection.ParametrosSql("@moCredito", model.moCredito));
            parametros.Add(new Connection.ParametrosSql("@moDebito", model.moDebito));
            parametros.Add(new Connection.ParametrosSql("@moBruto", model.moBruto));
            parametros.Add(new Connection.ParametrosSql("@moLiquido", model.moLiquido));
            parametros.Add(new Connection.ParametrosSql("@loDesLiquido", model.loDesLiquido));
            parametros.Add(new Connection.ParametrosSql("@nuDesPercentagem", model.nuDesPercentagem));
            parametros.Add(new Connection.ParametrosSql("@moDesValor", model.moDesValor));
            parametros.Add(new Connection.ParametrosSql("@moTotal", model.moTotal));
            parametros.Add(new Connection.ParametrosSql("@moValPago", model.moValPago));
            parametros.Add(new Connection.ParametrosSql("@moValor_Letras", model.moValor_Letras));
            parametros.Add(new Connection.ParametrosSql("@loLiquidacao", model.loLiquidacao));
            parametros.Add(new Connection.ParametrosSql("@loLiquidado", model.loLiquidado));
            parametros.Add(new Connection.ParametrosSql("@inOrdem", model.inOrdem));
            parametros.Add(new Connection.ParametrosSql("@loLetras", model.loLetras));
            parametros.Add(new Connection.ParametrosSql("@teLetTipo", model.teLetTipo));
            parametros.Add(new Connection.ParametrosSql("@inLetNumero", model.inLetNumero));
            parametros.Add(new Connection.ParametrosSql("@teLetConta", model.teLetConta));
            parametros.Add(new Connection.ParametrosSql("@byLetSeccao", model.byLetSeccao));
            parametros.Add(new Connection.ParametrosSql("@byOperador_Numero", model.byOperador_Numero));
            parametros.Add(new Connection.ParametrosSql("@teOperador_Chave", model.teOperador_Chave));
            parametros.Add(new Connection.ParametrosSql("@teOperador_Nome", model.teOperador_Nome));
            parametros.Add(new Connection.ParametrosSql("@teValor_Extenso", model.teValor_Extenso));
            parametros.Add(new Connection.ParametrosSql("@teComplementar_Tipo", model.teComplementar_Tipo));
            parametros.Add(new Connection.ParametrosSql("@inComplementar_Numero", model.inComplementar_Numero));
            parametros.Add(new Connection.ParametrosSql("@teContrapartida_Tipo", model.teContrapartida_Tipo));
            parametros.Add(new Connection.ParametrosSql("@inContrapartida_Numero", model.inContrapartida_Numero));
            parametros.Add(new Connection.ParametrosSql("@dhData_Liquidacao", model.dhData_Liquidacao));
            parametros.Add(new Connection.ParametrosSql("@inTesouraria_Numero", model.inTesouraria_Numero));
            parametros.Add(new Connection.ParametrosSql("@byFilial", model.byFilial));
            parametros.Add(new Connection.ParametrosSql("@dhData_Execucao", model.dhData_Execucao));
            parametros.Add(new Connection.ParametrosSql("@loMensagem_Imprime", model.loMensagem_Imprime));
            parametros.Add(new Connection.ParametrosSql("@teDocumento_Fornecedor", model.teDocumento_Fornecedor));
            parametros.Add(new Connection.ParametrosSql("@inExportacao", model.inExportacao));
            parametros.Add(new Connection.ParametrosSql("@loPredatados", model.loPredatados));
            parametros.Add(new Connection.ParametrosSql("@loInapto", model.loInapto));
            parametros.Add(new Connection.ParametrosSql("@byTipo", model.byTipo));
            parametros.Add(new Connection.ParametrosSql("@inMoeda", model.inMoeda));
            parametros.Add(new Connection.ParametrosSql("@nuCambio", model.nuCambio));
            parametros.Add(new Connection.ParametrosSql("@dhData_Transferencia", model.dhData_Transferencia));

            // Only the execution is inside the try. GetMaxInCodigo and the parameter building run
            // earlier, so their exceptions reach the caller instead of becoming an "Erro - "
            // message.
            try
            {
                coneccao.SetExecuta(query, parametros);
                saiMensagem = "OK";
                return true;
            }
            catch(Exception ex)
            {
                saiMensagem = "Erro - "+ ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads the current maximum inOrdem, which ISNULL makes 0 on an empty table, and adds 1;
        /// for example, a maximum of 41 gives 42. It takes no lock, so the value is only a
        /// snapshot. int.Parse needs GetValor to return the number as plain text.
        /// </summary>
        public int GetMaxInCodigo()
        {
            return int.Parse(this.coneccao.GetValor("SELECT ISNULL(MAX(inOrdem),0) from tbCCForHistorico")) + 1;
        }
    }
}
