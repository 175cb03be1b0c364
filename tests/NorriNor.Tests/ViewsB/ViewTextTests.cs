using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace NorriNor.Tests.ViewsB
{
    /// <summary>
    /// The labels of the views B (main, call, meeting, sharing, whiteboard) are {DynamicResource Key} texts of the /Lang/{language}.xaml dictionary in
    /// use; a key that a dictionary lacks leaves the label blank in that language.
    /// </summary>
    public class ViewTextTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        [Fact]
        public void EveryTextTheViewsShow_StandsInEveryLangDictionary()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "NorriNor.slnx")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var app = Path.Combine(dir.FullName, "007_NorriNor");

            // The windows RegisterViewsB registers, and the panels two of them share.
            var views = Regex.Matches(File.ReadAllText(Path.Combine(app, "src", "App.ViewsB.cs")), @"Register<(\w+)>")
                .Select(m => m.Groups[1].Value).Concat(new[] { "ConferenceChatPanel", "ConferenceManagePanel" });
            var used = views
                .SelectMany(v => Regex.Matches(File.ReadAllText(Path.Combine(app, "src", "Views", v + ".xaml")), @"\{DynamicResource (\w[\w-]*)\}").Select(m => m.Groups[1].Value))
                .ToHashSet();
            Assert.Contains("MainView_JoinMeeting", used);

            foreach (var file in Directory.GetFiles(Path.Combine(app, "Lang"), "*.xaml"))
            {
                var keys = XDocument.Load(file).Root.Elements().Select(e => (string)e.Attribute(Xaml + "Key")).ToHashSet();
                var missing = used.Where(k => !keys.Contains(k)).OrderBy(k => k).ToList();
                Assert.True(missing.Count == 0, Path.GetFileName(file) + " lacks " + string.Join(", ", missing));
            }
        }
    }
}
