using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using NorriNor.Helpers.Win32;

namespace NorriNor.Controls
{
    /// <summary>
    /// A borderless window whose empty parts show the desktop. It is not a WPF layered window
    /// (AllowsTransparency stays false), so a hosted native window (the whiteboard's engine) still
    /// draws in it; the see-through comes from extending the DWM frame over the whole client area.
    /// Whether mouse input goes to the window or through it to what lies below is switched with
    /// SetTransparentHitThrough / SetTransparentNotHitThrough.
    /// </summary>
    public class PerformanceDesktopTransparentWindow : Window
    {
        private const uint LWA_ALPHA = 0x2;

        [StructLayout(LayoutKind.Sequential)]
        private struct MARGINS
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        [DllImport("dwmapi.dll")]
        private static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins);

        [DllImport("user32.dll")]
        private static extern bool SetLayeredWindowAttributes(IntPtr hwnd, uint crKey, byte bAlpha, uint dwFlags);

        public PerformanceDesktopTransparentWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Background = Brushes.Transparent;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var source = (HwndSource)PresentationSource.FromVisual(this);
            source.CompositionTarget.BackgroundColor = Colors.Transparent;
            var margins = new MARGINS { Left = -1, Right = -1, Top = -1, Bottom = -1 };
            DwmExtendFrameIntoClientArea(source.Handle, ref margins);
        }

        /// <summary>
        /// Mouse input passes through the window to the windows below it.
        /// </summary>
        public virtual void SetTransparentHitThrough()
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd == IntPtr.Zero) return;
            var exStyle = (ulong)User32.GetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE);
            User32.SetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE,
                new IntPtr((long)(exStyle | (ulong)(WindowStylesEx.WS_EX_LAYERED | WindowStylesEx.WS_EX_TRANSPARENT))));
            // A layered window stays fully opaque where it draws.
            SetLayeredWindowAttributes(hwnd, 0, 255, LWA_ALPHA);
        }

        /// <summary>
        /// The window takes mouse input again.
        /// </summary>
        public virtual void SetTransparentNotHitThrough()
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd == IntPtr.Zero) return;
            var exStyle = (ulong)User32.GetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE);
            User32.SetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE,
                new IntPtr((long)(exStyle & ~(ulong)WindowStylesEx.WS_EX_TRANSPARENT)));
        }
    }
}
