/*
 * Raises MouseTrulyLeft once per entry, when the cursor has really left the element's screen
 * bounds, and holds it back while a bound popup is open. MouseLeave, loss of direct mouse-over and
 * host window deactivation all queue the same Background-priority check, which reads the Win32
 * cursor position. If the element had been entered and the cursor is outside, the event fires at
 * once. While IsPopupOpen is true, _pendingTrigger is set instead, and the event fires when
 * IsPopupOpen turns false with the cursor still outside. Handlers are wired on Loaded and removed
 * on Unloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Diagnostics;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Interop;

namespace NorriNor.Behaviors
{
    /// <summary>
    /// 精确判断鼠标是否真正离开 `FrameworkElement`，支持绑定 Popup 状态。
    /// </summary>
    public class ScreenSpaceAccurateMouseLeaveBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty IsPopupOpenProperty =
            DependencyProperty.Register(nameof(IsPopupOpen),
                                        typeof(bool),
                                        typeof(ScreenSpaceAccurateMouseLeaveBehavior),
                                        new PropertyMetadata(false, OnIsPopupOpenChanged));

        public bool IsPopupOpen
        {
            get => (bool)GetValue(IsPopupOpenProperty);
            set => SetValue(IsPopupOpenProperty, value);
        }

        private static void OnIsPopupOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ScreenSpaceAccurateMouseLeaveBehavior behavior)
            {
                // Only the closing edge matters; opening the popup does not trigger a check.
                if (!(bool)e.NewValue)
                {
                    // Popup 关闭后检查鼠标位置
                    behavior.AssociatedObject.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // _pendingTrigger is cleared either way, so a cursor back over the element
                        // when the popup closes cancels the deferred event rather than keeping it
                        // for later.
                        if (behavior._pendingTrigger && !behavior.IsMouseOverElement(behavior.AssociatedObject))
                        {
                            behavior._pendingTrigger = false;
                            behavior._hasLeft = true;
                            behavior.MouseTrulyLeft?.Invoke(behavior.AssociatedObject, EventArgs.Empty);
                        }
                        else
                        {
                            behavior._pendingTrigger = false;
                        }
                    }), System.Windows.Threading.DispatcherPriority.Background);
                }
            }
        }

        /// <summary>
        /// Set only by a check that found the cursor outside while the popup was open.
        /// </summary>
        private bool _pendingTrigger = false; // 是否需要稍后检查
        /// <summary>
        /// Starts true so nothing fires before the first MouseEnter. OnMouseEnter clears it, and
        /// raising the event sets it again.
        /// </summary>
        private bool _hasLeft = true;  // 防止重复触发

        public event EventHandler MouseTrulyLeft;

        private Window _hostWindow;

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow returns null when the element has no Window ancestor, and in that
            // case deactivation is not watched.
            _hostWindow = Window.GetWindow(AssociatedObject);
            if (_hostWindow != null)
            {
                _hostWindow.Deactivated += OnWindowDeactivated;
            }

            AssociatedObject.MouseLeave += OnMouseLeave;
            AssociatedObject.MouseEnter += OnMouseEnter;
            AssociatedObject.IsMouseDirectlyOverChanged += OnMouseChanged;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_hostWindow != null)
            {
                _hostWindow.Deactivated -= OnWindowDeactivated;
                _hostWindow = null;
            }
            AssociatedObject.MouseLeave -= OnMouseLeave;
            AssociatedObject.MouseEnter -= OnMouseEnter;
            AssociatedObject.IsMouseDirectlyOverChanged -= OnMouseChanged;
        }

        private void OnWindowDeactivated(object sender, EventArgs e)
        {
            CheckAndRaiseMouseLeftLater();
        }

        private void OnMouseChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to false is acted on. IsMouseDirectlyOver also turns false when the
            // cursor moves onto a child element, and the position check then finds the cursor
            // still inside.
            if (e.NewValue is bool isOver && !isOver)
            {
                CheckAndRaiseMouseLeftLater();
            }
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            Console.WriteLine("MouseEnter");
            _hasLeft = false;
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            Console.WriteLine("MouseLeave");
            CheckAndRaiseMouseLeftLater();
        }

        private void CheckAndRaiseMouseLeftLater()
        {
            // Queued at Background priority so pending input, such as a MouseEnter, is handled
            // before the position is read.
            AssociatedObject.Dispatcher.BeginInvoke(new Action(() =>
            {
                bool isOver = IsMouseOverElement(AssociatedObject);
                Console.WriteLine("_hasLeft:" + _hasLeft + " isover:" + isOver);
                if (!_hasLeft && !isOver)
                {
                    // The decision is deferred to OnIsPopupOpenChanged, which reruns the position
                    // test when IsPopupOpen becomes false.
                    if (IsPopupOpen)
                    {
                        _pendingTrigger = true;
                    }
                    else
                    {
                        _hasLeft = true;
                        MouseTrulyLeft?.Invoke(AssociatedObject, EventArgs.Empty);
                    }
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private bool IsMouseOverElement(FrameworkElement element)
        {
            // Checked before PointToScreen, which throws for an element not connected to a
            // presentation source; hidden or unloaded elements count as not under the cursor.
            if (!element.IsVisible || !element.IsLoaded) return false;

            Point mouse = GetCursorPosition();
            Rect elementRect = GetElementScreenRect(element);
            Console.WriteLine("当前点：" + mouse);
            return elementRect.Contains(mouse);
        }

        private Rect GetElementScreenRect(FrameworkElement element)
        {
            Point topLeft = element.PointToScreen(new Point(0, 0));
            // Both corners go through PointToScreen, so DPI scaling and transforms are included.
            // The -1 makes the far corner the last pixel inside: a 100-unit-wide element at 100%
            // spans x from left to left+99.
            Point bottomRight = element.PointToScreen(new Point(element.ActualWidth - 1, element.ActualHeight - 1));
            Console.WriteLine(topLeft + "|" + bottomRight);
            return new Rect(topLeft, bottomRight);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool GetCursorPos(out POINT lpPoint);

        private struct POINT
        {
            public int X, Y;
        }

        private Point GetCursorPosition()
        {
            GetCursorPos(out POINT p);
            return new Point(p.X, p.Y);
        }
    }
}
