/*
 * Moves a borderless window by hand while the left button is held, ignoring presses that start
 * inside a popup. A press records the cursor position relative to the window and captures the
 * mouse. Each move then shifts Left and Top by how far the cursor has drifted from that point, and
 * release ends the drag and frees the capture.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace NorriNor.Behaviors
{
    /// <summary>
    /// 让窗体支持无边框拖拽，同时排除弹出窗口的点击不触发窗体拖拽，可用于窗体移动时关闭弹出窗口
    /// </summary>
    public class DropMoveWindowWithoutPopBehavior : Behavior<Window>
    {
        private bool _isDragging;
        private Point _startPoint;

        protected override void OnAttached()
        {
            this.AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
            this.AssociatedObject.MouseMove += OnMouseMove;
            this.AssociatedObject.MouseLeftButtonUp += OnMouseLeftButtonUp;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Popup content lives in its own visual tree, so walking up the visual parents from
            // the clicked element reaches a PopupRoot only for clicks inside a popup.
            if (IsEventFromPopup(e.OriginalSource)) return;

            _isDragging = true;
            _startPoint = e.GetPosition(this.AssociatedObject);
            // Capture keeps MouseMove and MouseLeftButtonUp arriving even when a fast move puts
            // the cursor outside the window.
            this.AssociatedObject.CaptureMouse();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDragging) return;

            var currentPoint = e.GetPosition(this.AssociatedObject);
            // _startPoint never changes, because after the window moves by the delta the cursor
            // sits at the same window-relative point again. Example: a press at (10,10) with the
            // cursor now at (15,12) gives a delta of (5,2), and after that shift the cursor reads
            // (10,10) again.
            var delta = currentPoint - _startPoint;
            this.AssociatedObject.Left += delta.X;
            this.AssociatedObject.Top += delta.Y;
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isDragging = false;
            this.AssociatedObject.ReleaseMouseCapture();
        }

        private bool IsEventFromPopup(object originalSource)
        {
            DependencyObject element = originalSource as DependencyObject;
            while (element != null)
            {
                // 检查是否为弹出窗口的根元素
                Type elementType = element.GetType();
                // PopupRoot is not a public type, so it is matched by name.
                if (elementType.Name == "PopupRoot" || elementType == typeof(Popup))
                {
                    return true;
                }

                element = VisualTreeHelper.GetParent(element);
            }
            return false;
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            this.AssociatedObject.MouseMove -= OnMouseMove;
            this.AssociatedObject.MouseLeftButtonUp -= OnMouseLeftButtonUp;
        }
    }
}
