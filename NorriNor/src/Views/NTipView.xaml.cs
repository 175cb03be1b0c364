using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using NorriNor.Controls;
using NorriNor.Helpers;
using NorriNor.Helpers.Win32;

namespace NorriNor.Views
{
    /// <summary>
    /// 共享提示框：跟随被共享的窗口（IntPtr.Zero为整个屏幕），鼠标穿透，不被截屏
    /// </summary>
    public partial class NTipView : PerformanceDesktopTransparentWindow
    {
        private const uint SWP_NOZORDER = 0x0004;

        /// <summary>
        /// The window being shared; IntPtr.Zero when the screen is shared.
        /// </summary>
        private IntPtr _targetHwnd;
        private bool _targetIsPPTScreen;
        private readonly DispatcherTimer _followTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };

        public NTipView(IntPtr hwnd, bool targetIsPPTScreen)
        {
            InitializeComponent();
            _targetHwnd = hwnd;
            _targetIsPPTScreen = targetIsPPTScreen;
            _followTimer.Tick += (s, e) => FollowTarget();
        }

        /// <summary>
        /// The share moved to another window (or to the screen).
        /// </summary>
        public void SwitchTargetHwnd(IntPtr hwnd, bool targetIsPPTScreen)
        {
            _targetHwnd = hwnd;
            _targetIsPPTScreen = targetIsPPTScreen;
            Dispatcher.Invoke(FollowTarget);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetTransparentHitThrough();
            // 0x11 keeps the frame out of screen capture, so it does not show in the shared image.
            User32Helper.SetWindowDisplayAffinity(new WindowInteropHelper(this).Handle, 0x11);
            FollowTarget();
            _followTimer.Start();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            _followTimer.Stop();
            WindowOprHelper.RemoveWindowInstance(nameof(NTipView));
        }

        /// <summary>
        /// Lays the frame over the target's visible bounds (in device pixels). A slide show fills
        /// its screen, so there the label is left out and only the frame shows.
        /// </summary>
        private void FollowTarget()
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd == IntPtr.Zero) return;
            int x, y, width, height;
            if (_targetHwnd == IntPtr.Zero)
            {
                // The screen picked (its device name), or the primary one.
                var bounds = (System.Windows.Forms.Screen.AllScreens.FirstOrDefault(s => s.DeviceName == Services.ShareScreenService.DisplayName)
                    ?? System.Windows.Forms.Screen.PrimaryScreen).Bounds;
                x = bounds.Left; y = bounds.Top; width = bounds.Width; height = bounds.Height;
            }
            else
            {
                WindowAPIHelper.DwmGetWindowAttribute(_targetHwnd, (int)DwmWindowAttribute.DWMWA_EXTENDED_FRAME_BOUNDS,
                    out WindowAPIHelper.Rect rc, Marshal.SizeOf(typeof(WindowAPIHelper.Rect)));
                x = rc.Left; y = rc.Top; width = rc.Right - rc.Left; height = rc.Bottom - rc.Top;
            }
            Label.Visibility = _targetIsPPTScreen ? Visibility.Collapsed : Visibility.Visible;
            User32Helper.SetWindowPos(hwnd, IntPtr.Zero, x, y, width, height, User32Helper.SWP_NOACTIVATE | SWP_NOZORDER);
        }
    }
}
