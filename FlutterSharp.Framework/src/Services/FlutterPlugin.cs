using System.ComponentModel.Composition;
using FlutterSharp.Framework.Integrations;

namespace FlutterSharp.Framework.Services
{
    /// <summary>
    /// A plug-in of the Flutter engine. Each concrete subclass in the configured assemblies is
    /// exported to IFlutterSharp.Container and registered with the engine under its Name.
    /// </summary>
    [InheritedExport(typeof(FlutterPlugin))]
    public abstract class FlutterPlugin
    {
        public virtual string Name => GetType().Name;

        /// <summary>
        /// The engine's messenger for this plug-in; null while no engine runs.
        /// </summary>
        protected FlutterDesktopMessengerRef Messenger { get; private set; }

        internal void Register(FlutterDesktopPluginRegistrarRef registrar)
        {
            Messenger = FlutterWindowsApi.FlutterDesktopPluginRegistrarGetMessenger(registrar);
            OnRegistered();
        }

        internal void Unregister()
        {
            if (Messenger == null)
                return;
            OnUnregistering();
            Messenger = null;
        }

        protected virtual void OnRegistered()
        {
        }

        protected virtual void OnUnregistering()
        {
        }
    }
}
