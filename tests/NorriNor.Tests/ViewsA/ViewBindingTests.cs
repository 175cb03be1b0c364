using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace NorriNor.Tests.ViewsA
{
    /// <summary>
    /// The views read as XAML: WPF drops a binding whose name matches nothing without a word, which
    /// leaves a button or a field dead (checked for the account, settings and dialog screens), and
    /// shows nothing for a text key that no dictionary holds (checked for every view).
    /// </summary>
    public class ViewBindingTests
    {
        private static string AppFolder()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "NorriNor.slnx")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "NorriNor");
        }

        /// <summary>The views App.RegisterViewsA registers, by class name.</summary>
        private static List<string> RegisteredViews(string app)
        {
            var source = File.ReadAllText(Path.Combine(app, "src", "App.ViewsA.cs"));
            return Regex.Matches(source, @"Register<(\w+)>\(nameof\(\1\)\)").Select(m => m.Groups[1].Value).ToList();
        }

        /// <summary>The public members of a view model class, from its source, with BaseViewModel's Title.</summary>
        private static HashSet<string> Members(string app, string type)
        {
            var members = new HashSet<string> { "Title" };
            foreach (var file in Directory.GetFiles(Path.Combine(app, "src", "ViewModels"), "*.cs", SearchOption.AllDirectories))
            {
                var source = File.ReadAllText(file);
                if (!Regex.IsMatch(source, @"\bclass\s+" + type + @"\b"))
                    continue;
                foreach (Match m in Regex.Matches(source, @"public\s+(?:[\w<>\[\],.?]+\s+)+?(\w+)\s*(?:\{|=>|=|;)"))
                    members.Add(m.Groups[1].Value);
            }
            Assert.True(members.Count > 1, "no source for " + type);
            return members;
        }

        private static IEnumerable<XElement> OutsideTemplates(XElement element)
        {
            yield return element;
            foreach (var child in element.Elements().Where(e => e.Name.LocalName != "DataTemplate"))
                foreach (var e in OutsideTemplates(child))
                    yield return e;
        }

        [Fact]
        public void EveryBindingOfAView_NamesAMemberOfItsViewModel()
        {
            var app = AppFolder();
            var locator = File.ReadAllText(Path.Combine(app, "src", "ViewModels", "ViewModelLocator.cs"));
            var locatorTypes = Regex.Matches(locator, @"public\s+([\w.]+)\s+(\w+)\s*\{(?:\s*//[^\n]*)*\s*get")
                .ToDictionary(m => m.Groups[2].Value, m => m.Groups[1].Value.Split('.').Last());
            var views = RegisteredViews(app);
            Assert.True(views.Count >= 40);

            var checkedViews = 0;
            foreach (var view in views)
            {
                var root = XDocument.Load(Path.Combine(app, "src", "Views", view + ".xaml")).Root;
                var dataContext = Regex.Match((string)root.Attribute("DataContext") ?? "", @"^\{Binding (\w+), Source=\{StaticResource Locator\}\}$");
                if (!dataContext.Success)
                    continue;
                Assert.True(locatorTypes.ContainsKey(dataContext.Groups[1].Value), view + ": the locator has no " + dataContext.Groups[1].Value);
                var members = Members(app, locatorTypes[dataContext.Groups[1].Value]);
                foreach (var element in OutsideTemplates(root))
                    foreach (var attribute in element.Attributes())
                    {
                        var binding = Regex.Match(attribute.Value, @"^\{Binding (?:Path=)?([\w]+)[.,}\[]");
                        if (!binding.Success || Regex.IsMatch(attribute.Value, @"Source=|RelativeSource|ElementName"))
                            continue;
                        Assert.True(members.Contains(binding.Groups[1].Value), view + ": {Binding " + binding.Groups[1].Value + "} names no member");
                    }
                checkedViews++;
            }
            Assert.True(checkedViews >= 35);
        }

        [Fact]
        public void EveryTextKeyOfAView_StandsInEveryLangDictionary()
        {
            var app = AppFolder();
            var keys = new HashSet<string>();
            foreach (var view in Directory.GetFiles(Path.Combine(app, "src", "Views"), "*.xaml", SearchOption.AllDirectories))
                foreach (Match m in Regex.Matches(File.ReadAllText(view), @"\{DynamicResource (\S+?)\}"))
                    keys.Add(m.Groups[1].Value);
            Assert.Contains("MainView_JoinMeeting", keys);

            foreach (var file in Directory.GetFiles(Path.Combine(app, "Lang"), "*.xaml"))
            {
                var text = File.ReadAllText(file);
                var missing = keys.Where(k => !text.Contains("x:Key=\"" + k + "\"")).OrderBy(k => k).ToList();
                Assert.True(missing.Count == 0, Path.GetFileName(file) + " lacks " + string.Join(", ", missing));
            }
        }
    }
}
