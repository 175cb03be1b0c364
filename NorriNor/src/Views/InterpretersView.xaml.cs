using System;
using System.Windows;
using NorriNor.Helpers;

namespace NorriNor.Views
{
    /// <summary>
    /// 同声传译（随会议窗口打开和关闭）
    /// </summary>
    public partial class InterpretersView : Window
    {
        public InterpretersView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// However the window closes, its key is freed so that the next meeting can open it again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(InterpretersView));
    }
}
