using System;
using System.Windows;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// The QR code of the WeChat login; it is fetched when the window loads.
    /// </summary>
    public partial class WeChatLoginView : Window
    {
        public WeChatLoginView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (WeChatLoginViewModel)DataContext;
            if (vm.WebBrowserLoadedCommand.CanExecute(null))
                vm.WebBrowserLoadedCommand.Execute(null);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            var vm = (WeChatLoginViewModel)DataContext;
            if (vm.WinClosedCommand.CanExecute(null))
                vm.WinClosedCommand.Execute(null);
        }
    }
}
