using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 共享屏幕：输入要共享到的会议号或联系人
    /// </summary>
    public partial class ShareScreenWindow : Window
    {
        public ShareScreenWindow()
        {
            InitializeComponent();
        }

        private ShareScreenViewModel ViewModel => DataContext as ShareScreenViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        /// <summary>
        /// A click on the window closes the records list and drags the window.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel?.MouseDownCommand.Execute(null);
            ViewModel?.MouseLeftButtonDownCommand.Execute(null);
        }

        private void Records_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
                ViewModel?.RecSelectionChanged.Execute(e.AddedItems[0]);
        }
    }
}
