using System;
using System.Windows;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 历史会议详情（DataContext由打开者设置）
    /// </summary>
    public partial class PastMeetingDetailsWindow : Window
    {
        public PastMeetingDetailsWindow()
        {
            InitializeComponent();
        }

        private PastMeetingDetailsWindowViewModel ViewModel => DataContext as PastMeetingDetailsWindowViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        private void Window_Closed(object sender, EventArgs e) => ViewModel?.ClosedCommand.Execute(null);
    }
}
