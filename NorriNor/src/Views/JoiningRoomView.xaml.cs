using System;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 正在加入会议（对话框）
    /// </summary>
    public partial class JoiningRoomView : Window
    {
        public JoiningRoomView()
        {
            InitializeComponent();
        }

        private JoiningRoomViewModel ViewModel => DataContext as JoiningRoomViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.WinLoadCommand.Execute(null);

        /// <summary>
        /// However the dialog closes, its key is freed so that the next join can open it again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            ViewModel?.WinClosedCommand.Execute(null);
            WindowOprHelper.RemoveWindowInstance(nameof(JoiningRoomView));
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.WinMoveCommand.Execute(null);
    }
}
