using System;
using System.Runtime.InteropServices;

namespace FlutterSharp.Framework.Integrations
{
    /// <summary>
    /// The C API of the Flutter engine for Windows (flutter_windows.dll, which sits beside the
    /// program), as far as FlutterSharp calls it.
    /// </summary>
    internal static class FlutterWindowsApi
    {
        private const string FlutterWindows = "flutter_windows.dll";

        [StructLayout(LayoutKind.Sequential)]
        internal struct FlutterDesktopEngineProperties
        {
            [MarshalAs(UnmanagedType.LPWStr)] public string assets_path;
            [MarshalAs(UnmanagedType.LPWStr)] public string icu_data_path;
            [MarshalAs(UnmanagedType.LPWStr)] public string aot_library_path;
            [MarshalAs(UnmanagedType.LPUTF8Str)] public string dart_entrypoint;
            public int dart_entrypoint_argc;
            public IntPtr dart_entrypoint_argv;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct FlutterDesktopMessage
        {
            public UIntPtr struct_size;
            public IntPtr channel;
            public IntPtr message;
            public UIntPtr message_size;
            public IntPtr response_handle;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void FlutterDesktopMessageCallback(IntPtr messenger, IntPtr message, IntPtr userData);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern FlutterDesktopEngineRef FlutterDesktopEngineCreate(ref FlutterDesktopEngineProperties engineProperties);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern FlutterDesktopPluginRegistrarRef FlutterDesktopEngineGetPluginRegistrar(FlutterDesktopEngine engine,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string pluginName);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern FlutterDesktopMessengerRef FlutterDesktopPluginRegistrarGetMessenger(FlutterDesktopPluginRegistrarRef registrar);

        /// <summary>
        /// Takes ownership of the engine and runs it; destroying the controller destroys the engine.
        /// </summary>
        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern FlutterDesktopViewControllerRef FlutterDesktopViewControllerCreate(int width, int height, FlutterDesktopEngine engine);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void FlutterDesktopViewControllerDestroy(FlutterDesktopViewControllerState controller);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern FlutterDesktopViewRef FlutterDesktopViewControllerGetView(FlutterDesktopViewControllerState controller);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr FlutterDesktopViewGetHWND(FlutterDesktopView view);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool FlutterDesktopMessengerSend(FlutterDesktopMessengerRef messenger,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string channel, byte[] message, UIntPtr messageSize);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void FlutterDesktopMessengerSendResponse(FlutterDesktopMessengerRef messenger,
            FlutterDesktopMessageResponseHandle handle, byte[] data, UIntPtr dataLength);

        [DllImport(FlutterWindows, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void FlutterDesktopMessengerSetCallback(FlutterDesktopMessengerRef messenger,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string channel, FlutterDesktopMessageCallback callback, IntPtr userData);
    }
}
