/*
 * Raises MouseTrulyLeft when the cursor leaves the attached element's area on screen, judged from
 * the window's raw mouse messages rather than from WPF's MouseLeave. On Loaded it hooks the host
 * window's HwndSource. Each WM_MOUSEMOVE then reads the cursor through user32 GetCursorPos and
 * tests it against the element's screen rectangle. The _isMouseOver flag makes the event fire once
 * per exit. Checks pause while IsAnyPopupOpen is true, and Unloaded or detaching removes the hook.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows.Media;
using MToolkit.Log;

namespace NorriNor.Behaviors
{
    public class TrulyMouseLeaveBehavior : Behavior<FrameworkElement>
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out POINT lpPoint);

        /// <summary>
        /// A non-null value means WndProc is registered on this window's hook; OnLoaded checks it
        /// so the hook is never added twice.
        /// </summary>
        private HwndSource _hwndSource;
        /// <summary>
        /// Set by MouseEnter or by a move inside the bounds, and cleared when MouseTrulyLeft fires,
        /// so repeated moves outside raise the event only once.
        /// </summary>
        private bool _isMouseOver = false;

        // Add a DependencyProperty to receive popup state from the view
        public bool IsAnyPopupOpen
        {
            get => (bool)GetValue(IsAnyPopupOpenProperty);
            set => SetValue(IsAnyPopupOpenProperty, value);
        }

        public static readonly DependencyProperty IsAnyPopupOpenProperty =
            DependencyProperty.Register("IsAnyPopupOpen", typeof(bool), typeof(TrulyMouseLeaveBehavior),
                new PropertyMetadata(false));

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.Unloaded += OnUnloaded;
            AssociatedObject.MouseEnter += OnMouseEnter;
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            _isMouseOver = true;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_hwndSource != null)
                return;

            var window = Window.GetWindow(AssociatedObject);
            if (window == null)
                return;

            var windowInteropHelper = new WindowInteropHelper(window);
            _hwndSource = HwndSource.FromHwnd(windowInteropHelper.Handle);
            // FromHwnd gives null for a handle with no HwndSource, and the behavior then stays
            // unhooked until the next Loaded.
            _hwndSource?.AddHook(WndProc);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_hwndSource != null)
            {
                _hwndSource.RemoveHook(WndProc);
                // Cleared so that a later Loaded, for example after the element is added to a
                // window again, installs the hook afresh.
                _hwndSource = null;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            OnUnloaded(null, null);
            AssociatedObject.Loaded -= OnLoaded;
            AssociatedObject.Unloaded -= OnUnloaded;
            AssociatedObject.MouseEnter -= OnMouseEnter;
        }

        public event EventHandler MouseTrulyLeft;

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_MOUSEMOVE = 0x0200;

            if (msg == WM_MOUSEMOVE)
            {
                // While a popup reported by the view is open, or while the element is unloaded,
                // moves are ignored and the flag keeps its state.
                if (!AssociatedObject.IsLoaded || IsAnyPopupOpen)
                    return IntPtr.Zero;

                var mousePosition = GetMouseScreenPosition();

                // 将控件区域转为屏幕坐标区域
                try
                {
                    var dpi = VisualTreeHelper.GetDpi(AssociatedObject);
                    // ActualWidth is in device-independent units. Scaling by DPI matches the
                    // physical pixels used by PointToScreen and GetCursorPos; for example, a width
                    // of 200 at DpiScaleX 1.5 spans 300 pixels.
                    double elementWidth = AssociatedObject.ActualWidth * dpi.DpiScaleX;
                    double elementHeight = AssociatedObject.ActualHeight * dpi.DpiScaleY;

                    Point topLeft = AssociatedObject.PointToScreen(new Point(0, 0));
                    Point bottomRight = AssociatedObject.PointToScreen(new Point(elementWidth, elementHeight));

                    Rect elementScreenBounds = new Rect(topLeft.X, topLeft.Y, elementWidth, elementHeight);

                    // 判断鼠标是否真正离开
                    // 关键检查：只有之前在控件内部，且现在不在内部时，才触发 MouseLeave
                    if (_isMouseOver && !elementScreenBounds.Contains(mousePosition))
                    {
                        Console.WriteLine("进来了吗");
                        _isMouseOver = false;

                        // 无论是否在拖拽，都上报，由外部逻辑决定怎么显示 Popover
                        MouseTrulyLeft?.Invoke(this.AssociatedObject, EventArgs.Empty);
                    }
                    else if (elementScreenBounds.Contains(mousePosition))
                    {
                        // 更新状态：鼠标回到控件内才允许再次触发 MouseLeave
                        _isMouseOver = true;
                    }
                }
                catch
                {
                    // 窗口可能已关闭
                }
            }

            // The hook never sets handled, so WPF goes on processing every message as usual.
            return IntPtr.Zero;
        }

        private Point GetMouseScreenPosition()
        {
            GetCursorPos(out POINT p);
            return new Point(p.X, p.Y);
        }
    }
}
