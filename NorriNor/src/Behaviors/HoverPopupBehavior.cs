/*
 * Shows a popup while the mouse is over the attached element or the popup's content, and closes it
 * one second after the mouse has left both. Entering the element opens the popup and hooks the
 * enter and leave events of the popup content. Leaving either the element or the content starts
 * the shared timer, entering the content stops it, and the tick closes the popup. Moving from the
 * element onto the popup within the delay therefore keeps it open.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace NorriNor.Behaviors
{
    public class HoverPopupBehavior : Behavior<FrameworkElement>
    {
        // 依赖属性：关联的Popup控件
        public static readonly DependencyProperty PopupProperty =
            DependencyProperty.Register("Popup", typeof(Popup), typeof(HoverPopupBehavior));

        public Popup Popup
        {
            get => (Popup)GetValue(PopupProperty);
            set => SetValue(PopupProperty, value);
        }

        /// <summary>
        /// One shared timer: each tick closes the popup and stops the timer, so it fires once per
        /// start.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _closeTimer;

        public HoverPopupBehavior()
        {
            // 初始化延迟关闭计时器
            _closeTimer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _closeTimer.Tick += (s, e) =>
            {
                if (Popup != null)
                {
                    Popup.IsOpen = false;
                }

                _closeTimer.Stop();
            };
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // 绑定鼠标事件
            AssociatedObject.MouseEnter += AssociatedObject_MouseEnter;
            AssociatedObject.MouseLeave += AssociatedObject_MouseLeave;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.MouseEnter -= AssociatedObject_MouseEnter;
            AssociatedObject.MouseLeave -= AssociatedObject_MouseLeave;
            // Stopping the timer keeps a pending tick from closing the popup after detach.
            _closeTimer.Stop();
        }

        // 主文本鼠标进入事件
        private void AssociatedObject_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Popup != null)
            {
                // PlacementTarget is reassigned on every enter, so the popup appears next to
                // whichever element was entered last.
                Popup.PlacementTarget = AssociatedObject;
                Popup.IsOpen = true;
                _closeTimer.Stop();
                // Popup.Child is read at each enter, so a child replaced after attach still gets
                // the handlers.
                AttachPopupEvents();
            }
        }

        // 主文本鼠标离开事件
        private void AssociatedObject_MouseLeave(object sender, MouseEventArgs e)
        {
            StartCloseTimer();
        }

        // Popup 鼠标进入事件
        private void Popup_MouseEnter(object sender, MouseEventArgs e)
        {
            _closeTimer.Stop();
        }

        // Popup 鼠标离开事件
        private void Popup_MouseLeave(object sender, MouseEventArgs e)
        {
            StartCloseTimer();
        }

        // 启动关闭计时器
        private void StartCloseTimer()
        {
            // Stop before Start restarts the full interval, so each new leave pushes the close
            // back rather than keeping an earlier deadline.
            _closeTimer.Stop();
            _closeTimer.Start();
        }

        // 绑定 Popup 内部事件
        private void AttachPopupEvents()
        {
            if (Popup?.Child != null)
            {
                // Removing before adding leaves exactly one handler of each kind, however many
                // times the element is entered.
                Popup.Child.MouseEnter -= Popup_MouseEnter; // 防止重复绑定
                Popup.Child.MouseLeave -= Popup_MouseLeave;
                Popup.Child.MouseEnter += Popup_MouseEnter;
                Popup.Child.MouseLeave += Popup_MouseLeave;
            }
        }
    }
}
