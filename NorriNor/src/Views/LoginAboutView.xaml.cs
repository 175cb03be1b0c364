using System.ComponentModel;
using System.Windows;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// The version and the links of the login screen's about dialog.
    /// </summary>
    public partial class LoginAboutView : Window
    {
        public LoginAboutView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (LoginAboutViewModel)DataContext;
            if (vm.WinLoadCommand.CanExecute(null))
                vm.WinLoadCommand.Execute(null);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var vm = (LoginAboutViewModel)DataContext;
            if (vm.WinClosingCommand.CanExecute(null))
                vm.WinClosingCommand.Execute(null);
        }
    }
}
