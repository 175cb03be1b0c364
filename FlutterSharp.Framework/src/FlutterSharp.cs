using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using FlutterSharp.Framework.Controls;
using FlutterSharp.Framework.Integrations;
using FlutterSharp.Framework.Services;
using FlutterSharp.Framework.Services.Implements;

namespace FlutterSharp.Framework
{
    /// <summary>
    /// Runs a Flutter engine (flutter_windows.dll, the host's engine) and shows its view in a WPF
    /// element: a WindowsFormsHost takes the view as its child, a Decorator (such as an
    /// AirspaceDecorator) gets a WindowsFormsHost holding it. Without a configuration, the Flutter
    /// build's "data" folder is looked for beside the program and the plug-ins in this assembly.
    /// </summary>
    public class FlutterSharp : IFlutterSharp
    {
        private readonly IFlutterSharpConfiguration configuration;
        private FlutterDesktopViewControllerRef controller;
        private HwndHostControl view;
        private WindowsFormsHost viewHost;

        public FlutterSharp(UIElement host, IFlutterSharpConfiguration configuration = null)
        {
            Host = host;
            this.configuration = configuration ?? new FlutterSharpConfiguration();
            Container = CreateContainer(this.configuration);
        }

        /// <summary>
        /// A container of the FlutterPlugin exports in the configured assemblies, or in this one.
        /// </summary>
        internal static CompositionContainer CreateContainer(IFlutterSharpConfiguration configuration)
        {
            IEnumerable<Assembly> assemblies = configuration.PluginAssemblies ?? new[] { typeof(FlutterSharp).Assembly };
            return new CompositionContainer(new AggregateCatalog(assemblies.Select(a => new AssemblyCatalog(a))));
        }

        public UIElement Host { get; }

        public FlutterDesktopEngine Engine { get; private set; }

        public bool Initialized { get; private set; }

        public CompositionContainer Container { get; }

        public Task LaunchWithTools(Action onStartUp = null)
        {
            // The engine's platform thread is the UI thread of Host, which pumps its messages.
            return new Task(() => Host.Dispatcher.Invoke(() =>
            {
                Launch();
                onStartUp?.Invoke();
            }));
        }

        private void Launch()
        {
            string projectPath = configuration.ProjectPath ?? AppDomain.CurrentDomain.BaseDirectory;
            IntPtr[] argv = (configuration.StartupArguments ?? Enumerable.Empty<string>()).Select(Marshal.StringToCoTaskMemUTF8).ToArray();
            GCHandle argvHandle = GCHandle.Alloc(argv, GCHandleType.Pinned);
            try
            {
                var properties = new FlutterWindowsApi.FlutterDesktopEngineProperties
                {
                    assets_path = Path.Combine(projectPath, "data", "flutter_assets"),
                    icu_data_path = Path.Combine(projectPath, "data", "icudtl.dat"),
                    aot_library_path = Path.Combine(projectPath, "data", "app.so"),
                    dart_entrypoint_argc = argv.Length,
                    dart_entrypoint_argv = argvHandle.AddrOfPinnedObject(),
                };
                // The engine copies the properties, so they are freed right after.
                Engine = FlutterWindowsApi.FlutterDesktopEngineCreate(ref properties);
            }
            finally
            {
                argvHandle.Free();
                foreach (IntPtr arg in argv)
                    Marshal.FreeCoTaskMem(arg);
            }
            if (Engine.IsInvalid)
                throw new InvalidOperationException("No Flutter engine could be made from " + projectPath);

            foreach (FlutterPlugin plugin in Container.GetExportedValues<FlutterPlugin>())
                plugin.Register(FlutterWindowsApi.FlutterDesktopEngineGetPluginRegistrar(Engine, plugin.Name));

            DpiScale dpi = VisualTreeHelper.GetDpi(Host);
            int width = Math.Max(1, (int)(Host.RenderSize.Width * dpi.DpiScaleX));
            int height = Math.Max(1, (int)(Host.RenderSize.Height * dpi.DpiScaleY));
            controller = FlutterWindowsApi.FlutterDesktopViewControllerCreate(width, height, Engine);
            if (controller.IsInvalid)
            {
                // A failed controller has destroyed the engine already.
                Dispose();
                throw new InvalidOperationException("The Flutter view could not be made.");
            }

            view = new HwndHostControl(FlutterWindowsApi.FlutterDesktopViewGetHWND(FlutterWindowsApi.FlutterDesktopViewControllerGetView(controller)))
            {
                Dock = System.Windows.Forms.DockStyle.Fill
            };
            if (Host is WindowsFormsHost formsHost)
            {
                formsHost.Child = view;
            }
            else if (Host is Decorator decorator)
            {
                viewHost = new WindowsFormsHost { Child = view };
                decorator.Child = viewHost;
            }
            Initialized = true;
        }

        /// <summary>
        /// Unregisters the plug-ins, shuts the engine down (Engine.IsClosed) and removes its view.
        /// </summary>
        public void Dispose()
        {
            foreach (FlutterPlugin plugin in Container.GetExportedValues<FlutterPlugin>())
                plugin.Unregister();
            if (controller != null && !controller.IsInvalid && !controller.IsClosed)
                FlutterWindowsApi.FlutterDesktopViewControllerDestroy(controller);
            controller?.Dispose();
            Engine?.Dispose();
            if (Host is WindowsFormsHost formsHost && formsHost.Child == view)
                formsHost.Child = null;
            else if (Host is Decorator decorator && decorator.Child == viewHost)
                decorator.Child = null;
            viewHost?.Dispose();
            view?.Dispose();
            Initialized = false;
            Container.Dispose();
        }
    }
}
