using System.Collections.Generic;
using System.Reflection;

namespace FlutterSharp.Framework.Services
{
    /// <summary>
    /// Startup settings of a Flutter engine: the folder of the Flutter build (its "data" folder
    /// holds flutter_assets, icudtl.dat and app.so), the Dart entrypoint arguments, and the
    /// assemblies searched for FlutterPlugin exports.
    /// </summary>
    public interface IFlutterSharpConfiguration
    {
        string ProjectPath { get; set; }

        IEnumerable<string> StartupArguments { get; set; }

        IEnumerable<Assembly> PluginAssemblies { get; set; }
    }
}
