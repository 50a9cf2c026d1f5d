/*
 * Reads and edits settings and printer entries, stored as Configuracao elements under a
 * Configuracoes root in an XML file. Every call loads the file again, and every change is saved
 * straight back, so nothing is cached between calls. Settings keep their value in the element text
 * with id and designacao attributes, while printers keep the name in a value attribute. Single
 * lookups compare ids case-insensitively, but the filtered lists match substrings
 * case-sensitively.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Dal.GestocOnline.Data.Configuracoes.Interfaces;
using Dal.GestocOnline.Model.Configuracoes;

using System;
using System.IO;

namespace Dal.ZensazoOnline.Data.Configuracoes.Classes
{ 
    public class Configuracoes_Dal : IConfiguracoes_Dal
    {
        public List<Configuracoes_Model> DevolveRegistos(string ficheiro)
        {
            // An empty or null path gives an empty list. A missing id or designacao attribute
            // makes .Value throw.
            if(string.IsNullOrEmpty(ficheiro))
                return new List<Configuracoes_Model>();

            return XDocument.Load(ficheiro).Elements("Configuracoes").Elements("Configuracao").Select(xml =>
                new Configuracoes_Model
                {
                    Id = xml.Attribute("id").Value,
                    Designacao = xml.Attribute("designacao").Value,
                    Valor = xml.Value
                }).ToList();
        }

        public bool AlteraRegisto(string ficheiro, Configuracoes_Model configuracoesModel)
        {
            var xDoc = XDocument.Load(ficheiro);
            // Matches the id exactly and case-sensitively, and only the first match is changed.
            // Setting Value replaces all of the element's content with the text.
            var element = xDoc.Elements("Configuracoes").Elements("Configuracao").FirstOrDefault(p => p.Attribute("id")?.Value == configuracoesModel.Id);
            if (element != null)
            {
                element.Value = configuracoesModel.Valor;
                xDoc.Save(ficheiro);
                return true;
            }

            return false;
        }

        public Configuracoes_Model DevolveRegistoUnico(string ficheiro, string id)
        {
            if (string.IsNullOrEmpty(ficheiro))
                return new Configuracoes_Model();

            // An empty path and a missing file both give an empty model. Otherwise Single throws
            // when no id matches or when several do; for example, ids Cor and cor clash.
            if (!File.Exists(ficheiro))
                return new Configuracoes_Model();
            
            var dsConfiguracoes = DevolveRegistos(ficheiro);
            return dsConfiguracoes.Single(p => p.Id.ToLower() == id.ToLower());
        }

        public List<Configuracoes_Model> DevolveRegistos(string ficheiro, string id)
        {
            var dsConfiguracoes = DevolveRegistos(ficheiro);
            // Contains is case-sensitive: id Imp matches Impressora1 but not impressora2.
            return dsConfiguracoes.Where(p => p.Id.Contains(id)).ToList();
        }
    }

   
    public class Impressoras_Dal
    {
        public List<Impressoras_Model> DevolveRegistos(string ficheiro)
        {
            // The printer name comes from the value attribute. An element without it, or without
            // id, makes .Value throw.
            return XDocument.Load(ficheiro).Elements("Configuracoes").Elements("Configuracao").Select(xml =>
                new Impressoras_Model
                {
                    Id = xml.Attribute("id").Value,
                    NomeImpressora = xml.Attribute("value").Value,
                }).ToList();
        }

        public bool AdicionaRegisto(string ficheiro, Impressoras_Model model)
        {
            var xDoc = XDocument.Load(ficheiro);

            // No check for an existing id is made, so adding one twice makes DevolveRegistoUnico's
            // Single throw for that id.
            XElement config = new XElement("Configuracao");
            config.Add(new XAttribute("id", model.Id));
            config.Add(new XAttribute("value", model.NomeImpressora));

            xDoc.Element("Configuracoes").Add(config);
            xDoc.Save(ficheiro);

            return true;
        }
        
        public bool AlteraRegisto(string ficheiro, Impressoras_Model configuracoesModel)
        {
            var xDoc = XDocument.Load(ficheiro);
            var element = xDoc.Elements("Configuracoes").Elements("Configuracao").FirstOrDefault(p => p.Attribute("id")?.Value == configuracoesModel.Id);
            if (element != null)
            {
                // Throws if the matched element has no value attribute.
                element.Attribute("value").Value = configuracoesModel.NomeImpressora;
                xDoc.Save(ficheiro);
                return true;
            }

            return false;
        }

        public Impressoras_Model DevolveRegistoUnico(string ficheiro, string id)
        {
            var dsConfiguracoes = DevolveRegistos(ficheiro);
            return dsConfiguracoes.Single(p => p.Id.ToLower() == id.ToLower());
        }

        public List<Impressoras_Model> DevolveRegistos(string ficheiro, string id)
        {
            var dsConfiguracoes = DevolveRegistos(ficheiro);
            return dsConfiguracoes.Where(p => p.Id.Contains(id)).ToList();
        }
    }
}
