using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 来电/会议邀请
    /// </summary>
    public partial class IncomingView : Window
    {
        public IncomingView()
        {
            InitializeComponent();
        }

        private IncomingViewModel ViewModel => DataContext as IncomingViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.MouseLeftButtonDownCommand.Execute(null);

        private void Ring_MediaEnded(object sender, RoutedEventArgs e)
        {
            var ring = (MediaElement)sender;
            ring.Position = System.TimeSpan.Zero;
            ring.Play();
        }
    }
}
