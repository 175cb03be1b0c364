using System;
using System.Windows;
using NorriNor.Helpers;

namespace NorriNor.Views
{
    /// <summary>
    /// 编码设置（会议信息连点五次打开）
    /// </summary>
    public partial class ConferenceEncoderSetView : Window
    {
        public ConferenceEncoderSetView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// However the window closes, its key is freed so that it can open again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(ConferenceEncoderSetView));
    }
}
