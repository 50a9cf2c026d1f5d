/*
 * Adds two sample slides through tbSlides_Dal, using the connection string passed as the only
 * argument, and stops with exit code 1 at the first failed insert. It then prints each record that
 * DevolveRegistos(0, "") returns as tab-separated id, name, path and creation time.
 */
using System;
using Dal.GestocOnline.Data.Slides.Classes;
using Dal.GestocOnline.Model.Slides;

namespace Exemplo
{
    /// <summary>
    /// Exemplo da biblioteca: recebe a connection string, adiciona dois slides com tbSlides_Dal,
    /// lista-os e escreve o que veio da base de dados.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Returns 0 after listing, and 1 on a wrong argument count or a failed insert; once an
        /// insert fails, nothing is listed.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Uso: mono Exemplo.exe \"<connection string>\"");
                return 1;
            }

            var dal = new tbSlides_Dal(args[0]);
            foreach (var designacao in new[] { "Campanha de travões", "Pneus de inverno" })
            {
                // Caminho is built from the name, so "Pneus de inverno" gives "/slides/Pneus de
                // inverno.png".
                var slide = new tbSlides_Model { Designacao = designacao, Caminho = "/slides/" + designacao + ".png", Ativo = true, UtilizadorCriacao = "exemplo", DataCriacao = DateTime.Now, DataAlteracao = DateTime.Now };
                if (!dal.NovoRegisto(slide, out var mensagem, out var id))
                {
                    Console.Error.WriteLine(mensagem);
                    return 1;
                }
                Console.WriteLine("Adicionado o slide " + id + ": " + designacao);
            }

            foreach (var slide in dal.DevolveRegistos(0, ""))
                Console.WriteLine(slide.Id + "\t" + slide.Designacao + "\t" + slide.Caminho + "\t" + slide.DataCriacao.ToString("yyyy-MM-dd HH:mm"));
            return 0;
        }
    }
}
