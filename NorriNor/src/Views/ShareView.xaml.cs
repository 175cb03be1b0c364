using System;
using System.Windows;
using System.Windows.Input;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 共享中的控制条（屏幕顶部居中）；其句柄用于窗口层级与虚拟桌面
    /// </summary>
    public partial class ShareView : Window
    {
        public ShareView()
        {
            InitializeComponent();
            // The bar stays centred at the top of the screen as its width changes.
            SizeChanged += (s, e) => Left = SystemParameters.WorkArea.Left + (SystemParameters.WorkArea.Width - ActualWidth) / 2;
            Top = SystemParameters.WorkArea.Top;
        }

        private ShareViewModel ViewModel => DataContext as ShareViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        private void Window_Closed(object sender, EventArgs e) => ViewModel?.ClosedCommand.Execute(null);

        private void Handle_MouseEnter(object sender, MouseEventArgs e) => ViewModel?.ExpandCommand.Execute(null);

        private void Bar_MouseEnter(object sender, MouseEventArgs e) => ViewModel?.IsHoveredCommand.Execute(null);

        /// <summary>
        /// Leaving the bar folds it after a moment unless the pointer comes back.
        /// </summary>
        private void Bar_MouseLeave(object sender, MouseEventArgs e) => ViewModel?.StartDropCloseCheck();
    }
}
