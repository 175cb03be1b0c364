using System.ComponentModel;
using System.Windows;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// The server address and port of the login screen.
    /// </summary>
    public partial class ServiceSetView : Window
    {
        public ServiceSetView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (ServiceSetViewModel)DataContext;
            if (vm.WinLoadCommand.CanExecute(null))
                vm.WinLoadCommand.Execute(null);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var vm = (ServiceSetViewModel)DataContext;
            if (vm.WinClosingCommand.CanExecute(null))
                vm.WinClosingCommand.Execute(null);
        }
    }
}
