/*
 * Writes and reads rows of tbWebS_ArtigosHistorico through a Connection built from the database
 * name given to the constructor. AdiconarRegisto inserts one row, numbering it itself and stamping
 * the server time, and reports the outcome through its return value and out message.
 * DevolveHistorico returns one article's rows, newest first, as model objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Dal.Zensazo
{
    public class tbWebS_ArtigosHistorico_Dal
    {
        private Connection coneccao;

        public tbWebS_ArtigosHistorico_Dal(string bd)
        {
            this.coneccao = new Connection(bd);
        }

        /// <summary>
        /// Adiciona um registo.
        /// </summary>
        public bool AdiconarRegisto(Model.Zensazo.tbWebS_ArtigosHistorico_Model modelo, out string saiMensagem)
        {

            // MAX over an empty table gives NULL, so ISNULL makes the first code 0 + 1 = 1. The
            // aggregate always yields one row, so exactly one row is inserted. UPDLOCK and
            // HOLDLOCK make concurrent inserts wait instead of reading the same maximum.
            string sql = "INSERT INTO tbWebS_ArtigosHistorico SELECT ISNULL(MAX(inCodigo),0) + 1,@inArtigo,@teResultado,GETDATE(),@teUtilizador FROM tbWebS_ArtigosHistorico WITH (UPDLOCK, HOLDLOCK) ";

            List<Connection.ParametrosSql> listSql = new List<Connection.ParametrosSql>();
            listSql.Add(new Connection.ParametrosSql("@inArtigo", modelo.inArtigo.ToString()));
            // Single quotes are stripped from the stored text.
            listSql.Add(new Connection.ParametrosSql("@teResultado", modelo.teResultado.Replace("'", "")));
            listSql.Add(new Connection.ParametrosSql("@teUtilizador", modelo.teUtilizador ?? ""));


            try
            {
                coneccao.SetExecuta(sql.ToString(), listSql);
                saiMensagem = "OK";
                return true;
            }
            catch (Exception ex)
            {
                // Failures come back as false with the exception text, not as a thrown exception.
                saiMensagem = "Erro - " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Devolve todos os historicos de um determinado artigo.
        /// </summary>
        public List<Model.Zensazo.tbWebS_ArtigosHistorico_Model> DevolveHistorico(int id)
        {
            // The inner join supplies teReferencia, so history rows without a matching
            // tbArtigos.inNumero are left out.
            string query = @"select 
        tbWebS_ArtigosHistorico.inCodigo,
        tbWebS_ArtigosHistorico.inArtigo,
        tbWebS_ArtigosHistorico.teResultado,
        tbWebS_ArtigosHistorico.dhData,
        tbWebS_ArtigosHistorico.teUtilizador,
        teReferencia
    from tbWebS_ArtigosHistorico
        inner join tbArtigos on tbWebS_ArtigosHistorico.inArtigo=tbArtigos.inNumero "
    + string.Format(@"   WHERE inArtigo={0} ORDER BY dhData desc", id);

            return coneccao.GetRegistos(query).Tables[0].AsEnumerable().Select
            (
            tabela => new Model.Zensazo.tbWebS_ArtigosHistorico_Model(tabela)
            ).ToList();
        }
    }
}
