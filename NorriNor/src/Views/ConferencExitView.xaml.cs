using System;
using System.Windows;
using NorriNor.Helpers;

namespace NorriNor.Views
{
    /// <summary>
    /// 主持人离开会议：结束会议、离开会议或取消（对话框，DataContext与DialogResult由其视图模型设置）
    /// </summary>
    public partial class ConferencExitView : Window
    {
        public ConferencExitView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// However the dialog closes, its key is freed so that the next exit can open it again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(ConferencExitView));
    }
}
