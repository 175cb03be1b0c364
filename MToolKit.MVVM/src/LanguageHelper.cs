using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// One language package: its key (such as "zh-cn"), its name, and its texts by key.
    /// </summary>
    public class LanguagePackage
    {
        public string Key { get; set; }

        public string Name { get; set; }

        public Dictionary<string, string> Texts { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The text of a key; a key the package lacks shows as itself.
        /// </summary>
        public string this[string key] => Texts.TryGetValue(key, out var text) ? text : key;
    }

    /// <summary>
    /// Reads the language packages, one XML file a language in the folder Language beside the
    /// program: &lt;LanguagePackage Key="zh-cn" Name="简体中文"&gt;&lt;Text Key="Key_..."&gt;...&lt;/Text&gt;.
    /// </summary>
    public static class LanguageHelper
    {
        public static string PackageFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");

        public static LanguagePackage CurrentPackage { get; private set; } = new LanguagePackage();

        public static List<LanguagePackage> ReadLanguagePackage()
        {
            var packages = new List<LanguagePackage>();
            if (!Directory.Exists(PackageFolder))
                return packages;
            foreach (var file in Directory.GetFiles(PackageFolder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                var root = XDocument.Load(file).Root;
                var package = new LanguagePackage
                {
                    Key = (string)root.Attribute("Key"),
                    Name = (string)root.Attribute("Name"),
                };
                foreach (var text in root.Elements("Text"))
                {
                    package.Texts[(string)text.Attribute("Key")] = text.Value;
                }
                packages.Add(package);
            }
            return packages;
        }

        /// <summary>
        /// Makes the package of the language key current; an unknown key keeps the current one.
        /// </summary>
        public static void LoadLanguagePackage(string key)
        {
            CurrentPackage = ReadLanguagePackage().FirstOrDefault(p => p.Key == key) ?? CurrentPackage;
        }
    }
}
