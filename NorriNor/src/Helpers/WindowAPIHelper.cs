using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Window enumeration and window queries (user32, dwmapi).
    /// </summary>
    public class WindowAPIHelper
    {
        public delegate bool WindowEnumProc(IntPtr hWnd, int lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(WindowEnumProc lpEnumFunc, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        [DllImport("dwmapi.dll")]
        public static extern int DwmGetWindowAttribute(IntPtr hwnd, int dwAttribute, out Rect pvAttribute, int cbAttribute);
    }
}
