using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 选择预约类型：预约会议或预约会议室
    /// </summary>
    public partial class SelectAppointTypeView : Window
    {
        public SelectAppointTypeView()
        {
            InitializeComponent();
        }

        private SelectAppointTypeViewModel ViewModel => DataContext as SelectAppointTypeViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.WinLoadCommand.Execute(null);

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        /// <summary>
        /// However the window closes, its key is freed so that it can open again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(SelectAppointTypeView));

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.WinMoveCommand.Execute(null);

        private void BookMeeting_MouseDoubleClick(object sender, MouseButtonEventArgs e) => ViewModel?.BookMeetingDoubleClickCommand.Execute("0");

        private void BookRoom_MouseDoubleClick(object sender, MouseButtonEventArgs e) => ViewModel?.BookMeetingDoubleClickCommand.Execute("1");
    }
}
