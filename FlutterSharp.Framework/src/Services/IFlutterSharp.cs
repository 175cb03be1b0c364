using System;
using System.ComponentModel.Composition.Hosting;
using System.Threading.Tasks;
using System.Windows;
using FlutterSharp.Framework.Integrations;

namespace FlutterSharp.Framework.Services
{
    /// <summary>
    /// A Flutter engine shown inside a WPF element.
    /// </summary>
    public interface IFlutterSharp : IDisposable
    {
        /// <summary>
        /// The element the Flutter view is placed in.
        /// </summary>
        UIElement Host { get; }

        /// <summary>
        /// Null until launched; closed once disposed.
        /// </summary>
        FlutterDesktopEngine Engine { get; }

        /// <summary>
        /// True once the engine runs and its view is in Host.
        /// </summary>
        bool Initialized { get; }

        /// <summary>
        /// The MEF container of the FlutterPlugin exports found in the configured assemblies.
        /// </summary>
        CompositionContainer Container { get; }

        /// <summary>
        /// Returns a task not yet started: once started, it launches the engine on Host's
        /// dispatcher, places its view in Host, registers the plug-ins and then calls onStartUp.
        /// </summary>
        Task LaunchWithTools(Action onStartUp = null);
    }
}
