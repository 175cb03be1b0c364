using System.Linq;
using System.Text;
using FlutterSharp.Framework.Services;
using FlutterSharp.Framework.Services.Implements;
using Xunit;
using FlutterSharpEngine = FlutterSharp.Framework.FlutterSharp;

namespace NorriNor.Tests.FlutterSharp
{
    // The default configuration searches FlutterSharp.Framework itself, whose WinForms and WPF
    // types load on Windows only; these tests configure their own assembly instead.
    public class FlutterSharpTests
    {
        public class SamplePlugin : FlutterPlugin
        {
        }

        [Fact]
        public void PluginsComeFromTheConfiguredAssemblies_OneInstanceFoundByName()
        {
            var container = FlutterSharpEngine.CreateContainer(new FlutterSharpConfiguration { PluginAssemblies = new[] { typeof(SamplePlugin).Assembly } });

            // The lookup the whiteboard view models make before each call to Flutter.
            var plugin = container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == nameof(SamplePlugin));

            Assert.IsType<SamplePlugin>(plugin);
            // The engine registers the same instance that later lookups return.
            Assert.Same(plugin, Assert.Single(container.GetExportedValues<FlutterPlugin>()));
        }

        [Fact]
        public void IxvovoPluginSpeaksTheJsonMethodCodec_AndWaitsForAnEngine()
        {
            var plugin = new IxvovoPlugin();
            Assert.Equal("IxvovoPlugin", plugin.Name);
            // Before the engine runs, a call to Flutter is dropped without reaching the engine.
            plugin.CallFlutter("LeaveWhiteBoard", string.Empty);

            Assert.Equal("{\"method\":\"ChangeScreenSource\",\"args\":\"\"}",
                Encoding.UTF8.GetString(IxvovoPlugin.EncodeMethodCall("ChangeScreenSource", string.Empty)));
            // Flags from Flutter stay bools, which the view models test with "is bool".
            var flag = IxvovoPlugin.DecodeMethodCall(Encoding.UTF8.GetBytes("{\"method\":\"UndoEnable\",\"args\":true}"));
            Assert.Equal(("UndoEnable", (object)true), flag);
            var map = IxvovoPlugin.DecodeMethodCall(Encoding.UTF8.GetBytes("{\"method\":\"SnapShot\",\"args\":{\"path\":\"a.png\"}}"));
            Assert.Equal("{\"path\":\"a.png\"}", map.Arguments);
            Assert.Null(IxvovoPlugin.DecodeMethodCall(Encoding.UTF8.GetBytes("{\"method\":\"DealDataSuc\"}")).Arguments);
        }
    }
}
