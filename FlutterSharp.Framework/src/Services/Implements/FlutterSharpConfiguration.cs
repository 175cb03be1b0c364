/*
 * Holds configuration as plain settable properties with no defaults or checks, so each stays null
 * until a caller assigns it.
 */
using System.Collections.Generic;
using System.Reflection;

namespace FlutterSharp.Framework.Services.Implements
{
    public sealed class FlutterSharpConfiguration : IFlutterSharpConfiguration
    {
        public string ProjectPath { get; set; }

        public IEnumerable<string> StartupArguments { get; set; }

        public IEnumerable<Assembly> PluginAssemblies { get; set; }
    }
}
