/*
 * Shows a small tip window centred just above its owner window, keeps it there while the owner
 * moves or resizes, and closes it three seconds after it loads. Loaded sets the display affinity,
 * subscribes to the owner's LocationChanged and SizeChanged and starts the timer; Closed removes
 * those subscriptions and unregisters the window, so a closed tip no longer reacts to its owner.
 */
using NorriNor.Helpers;
using NorriNor.Helpers.Win32;
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace NorriNor.Views
{
    /// <summary>
    /// WhiteBoardTipView.xaml 的交互逻辑
    /// </summary>
    public partial class WhiteBoardTipView : Window
    {
        /// <summary>
        /// Created once per window; a DispatcherTimer ticks on the UI thread, so Tick can call
        /// Close directly.
        /// </summary>
        private readonly DispatcherTimer _autoCloseTimer;

        public WhiteBoardTipView()
        {
            InitializeComponent();

            _autoCloseTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(3)
            };
            _autoCloseTimer.Tick += AutoCloseTimer_Tick;

            // 使用Loaded事件确保在显示时执行
            Loaded += ChildWindow_Loaded;
            Closed += ChildWindow_Closed;
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 设置窗口不被截图
            var currentHwnd = new WindowInteropHelper(this).Handle;
            User32Helper.SetWindowDisplayAffinity(currentHwnd, 0x11);

            // Without an owner the tip neither follows anything nor closes by itself, because the
            // timer is only started after this check.
            if (Owner == null) return;

            // 订阅所有者窗口事件
            Owner.LocationChanged += ParentWindow_LocationChanged;
            Owner.SizeChanged += ParentWindow_SizeChanged;

            // 更新窗口位置
            UpdatePosition();

            // 启动自动关闭计时器
            _autoCloseTimer.Start();
        }

        private void ParentWindow_LocationChanged(object sender, EventArgs e)
        {
            UpdatePosition();
        }

        private void ParentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            if (Owner == null) return;

            // 计算窗口位置（主窗口正上方）
            double windowHeight = ActualHeight;

            // 调整为窗口顶部上方（增加5像素间距）
            double newTop = Owner.Top - windowHeight - 5;
            // Centres horizontally over the owner: owner Left 100, owner width 800 and tip width
            // 200 give Left = 100 + (800 - 200) / 2 = 400.
            double newLeft = Owner.Left + (Owner.ActualWidth - ActualWidth) / 2;

            // 应用新位置
            Top = newTop;
            Left = newLeft;
        }

        private void AutoCloseTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first prevents any further tick from calling Close again.
            _autoCloseTimer.Stop();
            Close();
        }

        private void ChildWindow_Closed(object sender, EventArgs e)
        {
            // 取消事件订阅
            if (Owner != null)
            {
                Owner.LocationChanged -= ParentWindow_LocationChanged;
                Owner.SizeChanged -= ParentWindow_SizeChanged;
            }

            // 取消计时器
            _autoCloseTimer.Tick -= AutoCloseTimer_Tick;

            // Unregisters the window under its type name; doing it in Closed covers both the timer
            // and any other way the tip gets closed.
            WindowOprHelper.RemoveWindowInstance(nameof(WhiteBoardTipView));
        }

        // 窗口渲染完成后更新位置（确保大小计算正确）
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            UpdatePosition();
        }
    }
}
