/*
 * Lists every employee as a tuple of code, e-mail and group. The rows are read through a
 * Connection that the constructor creates from the given database name.
 */
using Model.PortalGestao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Dal.Notificacoes
{
    public class FuncionariosDal
    {
        //FAZER A LIGAÇÃO A BASE DE DADOS
        private Connection coneccao;

        /// <summary>
        /// Construtor
        /// </summary>
        public FuncionariosDal(string bd)
        {
            this.coneccao = new Connection(bd);
        }
        


        public List<Tuple<int,string,int>> DevolveFuncionarios()
        {
            string SQLQuery = "";

          
                // ISNULL turns a missing e-mail into an empty string and a missing group into 0,
                // so the parsing below never meets an empty value in those two columns.
                SQLQuery = "select tbFuncionarios.byCodigo,ISNULL(tbFuncionarios.teMail,''),ISNULL(tbFuncionarios.inGrupo,0) " +
              "  from tbFuncionarios ";

           

            

            // Item1 is the code, Item2 the e-mail and Item3 the group. The code and the group go
            // through text and int.Parse, so a null code still throws.
            List<Tuple<int, string, int>> returnData = coneccao.GetRegistos(SQLQuery, new List<Connection.ParametrosSql>()).Tables[0].AsEnumerable().Select(tabela => new {item1= tabela.ItemArray[0].ToString(), item2 = tabela.ItemArray[1].ToString(), item3 = tabela.ItemArray[2].ToString() }).Select(x=>new Tuple<int,string,int>(int.Parse(x.item1),x.item2,int.Parse( x.item3))).ToList();

            return returnData;
        }
    }
}
