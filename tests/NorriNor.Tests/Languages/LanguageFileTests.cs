using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MToolKit.MVVM.Framework;
using Xunit;

namespace NorriNor.Tests.Languages
{
    /// <summary>
    /// The app's texts: the /Lang/{language}.xaml dictionaries read through
    /// ResourceHelper.LoadLanFromKey and the Language/{language}.xml packages read through
    /// LanguageHelper. The keys are taken from the app's sources, so a key added to the code and
    /// not to the files fails here.
    /// </summary>
    public class LanguageFileTests
    {
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly XNamespace Sys = "clr-namespace:System;assembly=mscorlib";

        private static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "NorriNor.slnx")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return dir.FullName;
        }

        private static string AppFolder => Path.Combine(RepoRoot(), "NorriNor");

        private static HashSet<string> KeysInSources(string pattern)
        {
            var keys = new HashSet<string>();
            foreach (var file in Directory.GetFiles(Path.Combine(AppFolder, "src"), "*.cs", SearchOption.AllDirectories))
                foreach (Match m in Regex.Matches(File.ReadAllText(file), pattern))
                    keys.Add(m.Groups[1].Value);
            return keys;
        }

        /// <summary>The languages LoginViewModel offers, with the names it shows for them.</summary>
        private static Dictionary<string, string> OfferedLanguages()
        {
            var source = File.ReadAllText(Path.Combine(AppFolder, "src", "ViewModels", "LoginViewModel.cs"));
            return Regex.Matches(source, @"new LanguageMenuItemModel\(\)\{Key=""([a-z]{2}-[a-z]{2})"",Display=""([^""]+)""")
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        }

        [Fact]
        public void EveryKeyTheCodeReads_StandsInEveryLangDictionary()
        {
            var languages = OfferedLanguages();
            var required = KeysInSources(@"LoadLanFromKey\(\s*""([^""]+)""\s*\)");
            Assert.True(required.Count > 250);
            // Keys built at run time: "Common_" + language key (LoginViewModel,
            // CommonSettingViewModelService), "MainView_" + WeekType or DayOfWeek name
            // (AppointMeetingTextClipConverter).
            required.UnionWith(languages.Keys.Select(k => "Common_" + k));
            required.UnionWith(new[] { "Today", "Tomorrow" }.Concat(Enum.GetNames(typeof(DayOfWeek))).Select(n => "MainView_" + n));

            // Choosing a language loads /Lang/{key}.xaml: each language offered has its file.
            var files = Directory.GetFiles(Path.Combine(AppFolder, "Lang"), "*.xaml");
            Assert.Equal(languages.Keys.OrderBy(k => k), files.Select(f => Path.GetFileNameWithoutExtension(f)).OrderBy(k => k));
            foreach (var file in files)
            {
                var lang = Path.GetFileNameWithoutExtension(file);
                var root = XDocument.Load(file, LoadOptions.PreserveWhitespace).Root;
                Assert.Equal(Presentation + "ResourceDictionary", root.Name);
                var keys = new HashSet<string>();
                foreach (var entry in root.Elements())
                {
                    var key = (string)entry.Attribute(Xaml + "Key");
                    Assert.Equal(Sys + "String", entry.Name);
                    // WPF refuses a dictionary that holds a key twice.
                    Assert.True(keys.Add(key), lang + ": " + key + " twice");
                    // The code strips texts with string.Replace, which throws on an empty one.
                    Assert.False(string.IsNullOrWhiteSpace(entry.Value), lang + ": " + key + " is empty");
                    // XAML trims the edges of a text unless it says xml:space="preserve".
                    if (entry.Value != entry.Value.Trim())
                        Assert.True((string)entry.Attribute(XNamespace.Xml + "space") == "preserve", lang + ": " + key + " loses its spaces");
                }
                var missing = required.Except(keys).OrderBy(k => k).ToList();
                Assert.True(missing.Count == 0, lang + " lacks " + string.Join(", ", missing));
            }
        }

        [Fact]
        public void TheInviteScreensContactGroup_IsNamedByMainView_PersonalAddrBookInEveryLanguage()
        {
            // ConferenceInviteViewModelService lists the contact group whose name contains one of these.
            var source = File.ReadAllText(Path.Combine(AppFolder, "src", "ViewModels", "Services", "ConferenceInviteViewModelService.cs"));
            var names = Regex.Matches(source, @"contacts\.Name\.Contains\(""([^""]+)""\)").Select(m => m.Groups[1].Value).ToList();
            Assert.NotEmpty(names);
            foreach (var lang in OfferedLanguages().Keys)
            {
                var text = XDocument.Load(Path.Combine(AppFolder, "Lang", lang + ".xaml")).Root.Elements()
                    .Single(e => (string)e.Attribute(Xaml + "Key") == "MainView_PersonalAddrBook").Value;
                Assert.True(names.Any(name => text.Contains(name)), lang + ": " + text);
            }
        }

        [Fact]
        public void LanguageHelper_ReadsTheShippedPackages_WithEveryKeyTheCodeReads()
        {
            var languages = OfferedLanguages();
            var required = KeysInSources(@"CurrentPackage\[""(Key_[^""]+)""\]");
            Assert.True(required.Count > 20);

            var folder = LanguageHelper.PackageFolder;
            LanguageHelper.PackageFolder = Path.Combine(AppFolder, "Language");
            try
            {
                var packages = LanguageHelper.ReadLanguagePackage();

                Assert.Equal(languages.Keys.OrderBy(k => k), packages.Select(p => p.Key).OrderBy(k => k));
                foreach (var package in packages)
                {
                    Assert.Equal(languages[package.Key], package.Name);
                    var missing = required.Where(k => !package.Texts.ContainsKey(k)).OrderBy(k => k).ToList();
                    Assert.True(missing.Count == 0, package.Key + " lacks " + string.Join(", ", missing));
                }

                LanguageHelper.LoadLanguagePackage("en-us");
                Assert.Equal("en-us", LanguageHelper.CurrentPackage.Key);
                Assert.Equal(packages.Single(p => p.Key == "en-us").Texts["Key_MainView_Parties"], LanguageHelper.CurrentPackage["Key_MainView_Parties"]);
            }
            finally
            {
                LanguageHelper.PackageFolder = folder;
            }
        }
    }
}
