/*
 * Inserts one batch of sales data for the management-portal tests and returns the connection
 * string. The batch holds two branches with monthly targets, two clients, two sellers, article
 * families, a subfamily, groups and articles, four sale headers and their lines. This gives a
 * database whose totals the tests can assert.
 */
namespace Dal.Tests.Portal
{
    /// <summary>Filiais, vendedores, artigos e documentos de venda de abril e maio de 2024 para as análises do Portal de Gestão.</summary>
    internal static class PortalGestaoDados
    {
        /// <summary>
        /// Returns the same connection string it seeded, so callers can build a dal on it directly.
        /// </summary>
        public static string Semeia(string baseDados)
        {
            var cs = StandIn.ConnectionString(baseDados);
            // Each header keeps Liquido = Descontado + Iva. For example, FT 1 is 100 less 10 = 90,
            // plus 20.7 = 110.7. FT 3 is dated a month before the others, so a date range can
            // include or exclude it. Each line carries a net total and a cost total.
            new Connection(cs).SetExecuta(
                "INSERT INTO tbEmpresas (byCodigo, teNome, moObjetivo_Mensal) VALUES (1, 'Aveiro', 1000), (2, 'Porto', 500);" +
                "INSERT INTO tbClientes (inCodigo, teNome, loInactivo) VALUES (5, 'Oficina Central', 0), (6, 'Auto Norte', 0);" +
                "INSERT INTO tbVendedores (byCodigo, teNome) VALUES (1, 'Rui'), (2, 'Ana');" +
                "INSERT INTO tbArtigos_Familias (inCodigo, teDescricao) VALUES (1, 'Filtros'), (2, 'Travões');" +
                "INSERT INTO tbArtigos_SubFamilias (inCodigo, inFamilia, teDescricao) VALUES (1, 1, 'Óleo');" +
                "INSERT INTO tbArtigos_Grupos (inCodigo, teDescricao) VALUES (1, 'Manutenção'), (2, 'Segurança');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inArtigo_Grupo, inFamilia, inSubFamilia) VALUES (11, 'F1', 1, 1, 1), (12, 'P1', 2, 2, 0);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, dhData_Emissao, dhData_Inicio, dhData_Fim, byFilial, inCliente, byVendedor, byOperador, inCanal_Venda, inEstado, teFecho_Tipo, teProcesso, " +
                "moTotal_Mercadoria, moTotal_Desconto, moTotal_Descontado, moTotal_Iva, moTotal_Liquido) VALUES " +
                "('FT', 1, '2024-05-10', '2024-05-10', '2024-05-11', 1, 5, 1, 1, 1, 1, '', 'AA-11-BB', 100, 10, 90, 20.7, 110.7), " +
                "('FT', 2, '2024-05-20', '2024-05-20', '2024-05-21', 2, 6, 2, 2, 2, 2, 'F', 'CC-22-DD', 200, 0, 200, 46, 246), " +
                "('NC', 1, '2024-05-25', '2024-05-25', '2024-05-25', 1, 5, 1, 1, 1, 1, 'F', 'AA-11-BB', 50, 0, 50, 11.5, 61.5), " +
                "('FT', 3, '2024-04-15', '2024-04-15', '2024-04-16', 1, 5, 1, 1, 1, 1, '', 'EE-33-FF', 40, 0, 40, 9.2, 49.2);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, byFilial, inArtigo, nuQuantidade, moPreco_Total_Liquido, moPreco_Custo_Total) VALUES " +
                "('FT', 1, 1, 1, 11, 2, 90, 60), ('FT', 2, 1, 2, 12, 4, 200, 150), ('NC', 1, 1, 1, 11, 1, 50, 30), ('FT', 3, 1, 1, 11, 1, 40, 25)");
            return cs;
        }
    }
}
