/*
 * Raises TrulyMouseLeft only when the cursor has really left the element's screen rectangle, not
 * merely whenever WPF reports MouseLeave. Handlers are wired on Loaded and removed on Unloaded, so
 * the behavior only listens while the element is in a live tree. A MouseLeave sets _pendingCheck
 * and queues a Background-priority check. A MouseEnter that arrives first clears the flag and
 * cancels the check; otherwise the Win32 cursor position is compared with the element's bounds in
 * screen pixels. A message hook is also installed on the host HwndSource for the same lifetime.
 */
using Microsoft.DwayneNeed.Interop;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows.Media;

namespace NorriNor.Behaviors
{
    /// <summary>
    /// 更加精确控制鼠标真正是否离开控件，避免Popup引起的误判
    /// </summary>
    public class AccurateMouseLeaveBehavior : Behavior<FrameworkElement>
    {
        private bool _isMouseOver = false; // 标记当前是否在元素范围内
        /// <summary>
        /// _pendingCheck links OnMouseLeave and the deferred check: an OnMouseEnter handled in
        /// between clears it, so the queued check does nothing and the event is not raised.
        /// </summary>
        private bool _pendingCheck = false; // 防止重复触发

        public event EventHandler TrulyMouseLeft;

        /// <summary>
        /// Kept so StopWindowHook removes the hook from the same source it was added to; null means
        /// no hook is installed.
        /// </summary>
        private HwndSource _source;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.MouseEnter += OnMouseEnter;
            AssociatedObject.MouseLeave += OnMouseLeave;
            StartWindowHook(); // 监控窗口事件
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.MouseEnter -= OnMouseEnter;
            AssociatedObject.MouseLeave -= OnMouseLeave;
            StopWindowHook();
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            _isMouseOver = true;
            _pendingCheck = false;
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            // The check is queued at Background priority, which runs after pending input. A
            // MouseEnter already waiting in the queue is therefore handled first and cancels the
            // check.
            _pendingCheck = true;

            // 下一个UI周期检查真实位置
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_pendingCheck && !IsMouseOverElement(AssociatedObject))
                {
                    _isMouseOver = false;
                    _pendingCheck = false;
                    TrulyMouseLeft?.Invoke(AssociatedObject, EventArgs.Empty);
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        // 精确判断鼠标是否在元素区域内
        private bool IsMouseOverElement(FrameworkElement element)
        {
            if (!element.IsLoaded) return false;

            // 获取屏幕坐标
            Point topLeft = element.PointToScreen(new Point(0, 0));
            // PointToScreen returns physical pixels, while ActualWidth and ActualHeight are
            // device-independent units, so the size is scaled by the DPI factor; at 150% a
            // 100-unit-wide element spans 150 screen pixels.
            var dpi = VisualTreeHelper.GetDpi(element);

            double width = element.ActualWidth * dpi.DpiScaleX;
            double height = element.ActualHeight * dpi.DpiScaleY;

            Rect elementRect = new Rect(topLeft.X, topLeft.Y, width, height);
            Point mousePos = GetMouseScreenPosition();

            // Rect.Contains includes the edges, so a cursor exactly on the right or bottom
            // boundary still counts as inside.
            return elementRect.Contains(mousePos);
        }

        // 获取鼠标屏幕坐标
        private Point GetMouseScreenPosition()
        {
            GetCursorPos(out POINT point);
            return new Point(point.X, point.Y);
        }

        // Windows API - 获取鼠标位置
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool GetCursorPos(out POINT lpPoint);

        private struct POINT
        {
            public int X;
            public int Y;
        }

        // 以下可选：监控窗口状态变化（如子窗口关闭后需要判定鼠标状态）
        private void StartWindowHook()
        {
            // Guards against adding the same hook twice when Loaded fires more than once.
            if (_source != null) return;

            // Only an HwndSource accepts hooks; if the element is hosted by any other presentation
            // source, nothing is hooked and _source stays null.
            if (PresentationSource.FromVisual(AssociatedObject) is HwndSource source)
            {
                _source = source;
                _source.AddHook(WndProc);
            }
        }

        private void StopWindowHook()
        {
            if (_source != null)
            {
                _source.RemoveHook(WndProc);
                _source = null;
            }
        }

        /// <summary>
        /// Returns zero without setting handled, so every message continues to default processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // 可根据需要处理窗口消息，虽然WndProc返回IntPtr.Zero但不影响主窗体的渲染
            return IntPtr.Zero;
        }
    }
}
