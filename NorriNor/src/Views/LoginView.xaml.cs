using System;
using System.Windows;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// The login window: hosts LoginVM.SelectUctrol. Closing it shuts the program down, unless the
    /// code has cleared IsCloseLoginView to close it after a login.
    /// </summary>
    public partial class LoginView : Window
    {
        public LoginView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (LoginViewModel)DataContext;
            if (vm.WinLoadedCommand.CanExecute(null))
                vm.WinLoadedCommand.Execute(null);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            var vm = (LoginViewModel)DataContext;
            if (!vm.IsCloseLoginView)
            {
                // Cleared for this closing only: the next login window shuts the program down
                // again.
                vm.IsCloseLoginView = true;
                return;
            }
            if (vm.CloseCommand.CanExecute(null))
                vm.CloseCommand.Execute(null);
        }
    }
}
