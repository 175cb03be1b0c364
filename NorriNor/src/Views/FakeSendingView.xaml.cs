using System;
using System.Windows;
using NorriNor.Helpers;

namespace NorriNor.Views
{
    /// <summary>
    /// 模拟发送图片
    /// </summary>
    public partial class FakeSendingView : Window
    {
        public FakeSendingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// However the window closes, its key is freed so that it can open again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(FakeSendingView));
    }
}
