using System;
using System.Runtime.InteropServices;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Puts the app's own windows on the virtual desktop of another window, through the shell's
    /// IVirtualDesktopManager (Windows 10 and later).
    /// </summary>
    public class VirtualDesktopHelper
    {
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("a5cd92ff-29be-454c-8d04-d82879fb3f1b")]
        private interface IVirtualDesktopManager
        {
            [PreserveSig]
            int IsWindowOnCurrentVirtualDesktop(IntPtr topLevelWindow, out bool onCurrentDesktop);

            [PreserveSig]
            int GetWindowDesktopId(IntPtr topLevelWindow, out Guid desktopId);

            [PreserveSig]
            int MoveWindowToDesktop(IntPtr topLevelWindow, ref Guid desktopId);
        }

        [ComImport]
        [Guid("aa509086-5ca9-4c25-8f95-589d3c07b48a")]
        private class VirtualDesktopManager
        {
        }

        private static IVirtualDesktopManager _manager;

        private static IVirtualDesktopManager Manager => _manager ??= (IVirtualDesktopManager)new VirtualDesktopManager();

        /// <summary>
        /// 获取窗口所在的虚拟桌面，取不到时为Guid.Empty
        /// </summary>
        public static Guid GetWindowDesktopId(IntPtr hwnd)
        {
            if (hwnd == IntPtr.Zero)
                return Guid.Empty;
            return Manager.GetWindowDesktopId(hwnd, out Guid desktopId) == 0 ? desktopId : Guid.Empty;
        }

        /// <summary>
        /// 把本程序的窗口移到指定虚拟桌面
        /// </summary>
        public static bool MoveWindowToDesktop(IntPtr hwnd, Guid desktopId)
        {
            if (hwnd == IntPtr.Zero || desktopId == Guid.Empty)
                return false;
            return Manager.MoveWindowToDesktop(hwnd, ref desktopId) == 0;
        }
    }
}
