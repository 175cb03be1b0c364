using System;
using System.ComponentModel;
using System.Windows;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 会议侧边栏：聊天与成员两个标签
    /// </summary>
    public partial class ConferenceToolView : Window
    {
        public ConferenceToolView()
        {
            InitializeComponent();
        }

        private ConferenceToolViewModel ViewModel => DataContext as ConferenceToolViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        /// <summary>
        /// The tabs' state is reset however the side bar closes.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => ViewModel?.ClosedCommand.Execute(null);
    }
}
