using System;
using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 历史会议（DataContext由打开者设置）
    /// </summary>
    public partial class PastMeetingsWindow : Window
    {
        public PastMeetingsWindow()
        {
            InitializeComponent();
        }

        private PastMeetingsWindowViewModel ViewModel => DataContext as PastMeetingsWindowViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.WinLoadedCommand.Execute(null);

        private void Window_Closed(object sender, EventArgs e) => ViewModel?.WinCloseCommand.Execute(null);

        private void Search_TextChanged(object sender, TextChangedEventArgs e) => ViewModel?.TextChangedCommand.Execute(null);

        /// <summary>
        /// A day's box ticks or clears all of that day's meetings: "day|True" or "day|False".
        /// </summary>
        private void GroupCheck_Click(object sender, RoutedEventArgs e)
        {
            var check = (CheckBox)sender;
            ViewModel?.GroupCheckedCommand.Execute(check.Tag + "|" + (check.IsChecked == true));
        }
    }
}
