using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FlutterSharp.Framework.Controls
{
    /// <summary>
    /// A WinForms control that takes a native window (the Flutter view) as its child and keeps it
    /// filling the control.
    /// </summary>
    public class HwndHostControl : Control
    {
        private const int WM_SIZE = 0x0005;
        private const int SIZE_RESTORED = 0;

        private readonly IntPtr hostedHwnd;

        public HwndHostControl(IntPtr hwnd)
        {
            hostedHwnd = hwnd;
        }

        /// <summary>
        /// Sizes the hosted window to width x height physical pixels and sends it WM_SIZE, so
        /// Flutter lays out again even when the size is unchanged.
        /// </summary>
        public void SendSizeMessageByPhysical(int width, int height)
        {
            MoveWindow(hostedHwnd, 0, 0, width, height, true);
            SendMessage(hostedHwnd, WM_SIZE, (IntPtr)SIZE_RESTORED, (IntPtr)((height << 16) | (width & 0xFFFF)));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SetParent(hostedHwnd, Handle);
            MoveWindow(hostedHwnd, 0, 0, ClientSize.Width, ClientSize.Height, true);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (IsHandleCreated)
                MoveWindow(hostedHwnd, 0, 0, ClientSize.Width, ClientSize.Height, true);
        }

        /// <summary>
        /// Keyboard input goes to the hosted window, which handles it.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SetFocus(hostedHwnd);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, [MarshalAs(UnmanagedType.Bool)] bool repaint);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SetFocus(IntPtr hWnd);
    }
}
