using System;
using System.Runtime.InteropServices;

namespace NorriNor.Helpers.Win32
{
    /// <summary>
    /// Window-long calls; the 32-bit system has only GetWindowLong/SetWindowLong.
    /// </summary>
    public static class User32
    {
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern IntPtr GetWindowLong32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLong32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        public static IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex)
        {
            return IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, nIndex) : GetWindowLong32(hWnd, nIndex);
        }

        public static IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            return IntPtr.Size == 8 ? SetWindowLongPtr64(hWnd, nIndex, dwNewLong) : SetWindowLong32(hWnd, nIndex, dwNewLong);
        }
    }

    /// <summary>
    /// nIndex values of SetWindowLongPtr.
    /// </summary>
    public enum WindowLongField
    {
        GWL_EXSTYLE = -20,
        GWL_STYLE = -16,
        GWL_HWNDPARENT = -8,
    }

    /// <summary>
    /// nIndex values of GetWindowLongPtr, passed as they are.
    /// </summary>
    public static class GetWindowLongFields
    {
        public const int GWL_EXSTYLE = -20;
        public const int GWL_STYLE = -16;
    }

    [Flags]
    public enum WindowStylesEx : uint
    {
        WS_EX_TRANSPARENT = 0x00000020,
        WS_EX_TOOLWINDOW = 0x00000080,
        WS_EX_LAYERED = 0x00080000,
    }

    public enum DwmWindowAttribute
    {
        DWMWA_EXTENDED_FRAME_BOUNDS = 9,
    }
}
