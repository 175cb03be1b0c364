using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 加入会议
    /// </summary>
    public partial class JoinRoomView : Window
    {
        public JoinRoomView()
        {
            InitializeComponent();
        }

        private JoinRoomViewModel ViewModel => DataContext as JoinRoomViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.MouseDownCommand.Execute(null);

        private void Records_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
                ViewModel?.RecSelectionChanged.Execute(e.AddedItems[0]);
        }
    }
}
