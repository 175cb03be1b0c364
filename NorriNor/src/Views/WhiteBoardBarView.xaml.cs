using System;
using System.Windows;
using System.Windows.Interop;
using NorriNor.Helpers;

namespace NorriNor.Views
{
    /// <summary>
    /// 白板/批注工具栏（屏幕底部居中）；其句柄用于窗口层级与虚拟桌面
    /// </summary>
    public partial class WhiteBoardBarView : Window
    {
        public WhiteBoardBarView()
        {
            InitializeComponent();
            // The bar stays centred at the bottom of the screen as its width changes.
            SizeChanged += (s, e) =>
            {
                Left = SystemParameters.WorkArea.Left + (SystemParameters.WorkArea.Width - ActualWidth) / 2;
                Top = SystemParameters.WorkArea.Bottom - ActualHeight - 40;
            };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 0x11 keeps the bar out of screen capture, so it does not show in the shared image.
            User32Helper.SetWindowDisplayAffinity(new WindowInteropHelper(this).Handle, 0x11);
        }

        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(WhiteBoardBarView));
    }
}
