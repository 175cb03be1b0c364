using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 预约会议详情（对话框）
    /// </summary>
    public partial class AppointmentDetailView : Window
    {
        public AppointmentDetailView()
        {
            InitializeComponent();
        }

        private AppointmentDetailViewModel ViewModel => DataContext as AppointmentDetailViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.WinLoadCommand.Execute(null);

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.WinMoveCommand.Execute(null);
    }
}
