using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 预约会议 / 修改预约
    /// </summary>
    public partial class AppointmentMeetingView : Window
    {
        public AppointmentMeetingView()
        {
            InitializeComponent();
        }

        private AppointMeetingViewModel ViewModel => DataContext as AppointMeetingViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.WinLoadCommand.Execute(null);

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.MouseLeftButtonDownCommand.Execute(null);

        private void StartDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e) => ViewModel?.StartTChangedCommand.Execute(null);

        private void StartTime_SelectionChanged(object sender, SelectionChangedEventArgs e) => ViewModel?.StartTimeComboChanged.Execute(null);

        private void EndTime_SelectionChanged(object sender, SelectionChangedEventArgs e) => ViewModel?.EndTimeComboChanged.Execute(null);

        private void UseNumber_SelectionChanged(object sender, SelectionChangedEventArgs e) => ViewModel?.UseNumberChangedCommand.Execute(null);

        private void Loading_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.CloseLoadingCommand.Execute(null);
    }
}
