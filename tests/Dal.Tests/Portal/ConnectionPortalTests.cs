/*
 * Checks that the portal's ADO.NET connection turns a FOR XML query into an XmlReader that yields
 * one element per row. The test inserts two users into the portal schema from BaseDadosPortal and
 * reads them back in AUTO and RAW modes. It then compares each element's name and its Nome and
 * Ativo attributes.
 */
using System.Collections.Generic;
using System.Xml;
using Xunit;

namespace Dal.Tests.Portal
{
    public class ConnectionPortalTests
    {
        /// <summary>
        /// Flattens every element into (name, Nome, Ativo) and disposes the reader. FOR XML leaves
        /// out NULL columns, and GetAttribute returns null for a missing attribute, so the NULL
        /// Ativo shows up as null.
        /// </summary>
        private static List<(string, string, string)> Elementos(XmlReader xml)
        {
            var elementos = new List<(string, string, string)>();
            using (xml)
                while (xml.Read())
                    if (xml.NodeType == XmlNodeType.Element)
                        elementos.Add((xml.Name, xml.GetAttribute("Nome"), xml.GetAttribute("Ativo")));
            return elementos;
        }

        [Fact]
        public void GetRecordXml_UmElementoPorLinha()
        {
            var cs = BaseDadosPortal.ConnectionString(nameof(ConnectionPortalTests));
            new Connection(cs).SetExecuta("INSERT INTO tbUtilizadores (Utilizador, Nome, Ativo) VALUES ('ana', 'Ana & Rui', 1), ('rui', 'Rui', NULL)");
            var portal = new PortalDasOficinas.Dal.AdoNet.Sql.Connection(cs);

            // AUTO names each element after the table, and RAW('u') uses the given name. The
            // ampersand in Nome is escaped in the XML, but the reader must return it as plain
            // text.
            Assert.Equal(new[] { ("tbUtilizadores", "Ana & Rui", "1"), ("tbUtilizadores", "Rui", null) },
                Elementos(portal.GetRecordXml("SELECT Utilizador, Nome, Ativo FROM tbUtilizadores ORDER BY Utilizador FOR XML AUTO")));
            Assert.Equal(new[] { ("u", "Ana & Rui", "1"), ("u", "Rui", null) },
                Elementos(portal.GetRecordXml("SELECT Nome, Ativo FROM tbUtilizadores ORDER BY Utilizador FOR XML RAW('u')")));
        }
    }
}
