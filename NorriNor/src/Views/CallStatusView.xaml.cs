using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 通话网络状态（会议/通话中各路音视频的统计）
    /// </summary>
    public partial class CallStatusView : Window
    {
        public CallStatusView()
        {
            InitializeComponent();
        }

        private static CallStatusViewModel ViewModel => ViewModelLocator.GetInstance().CallStatusVm;

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel.WinClosingCommand.Execute(null);

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.MouseLeftButtonDownCommand.Execute(new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = this });
        }
    }
}
