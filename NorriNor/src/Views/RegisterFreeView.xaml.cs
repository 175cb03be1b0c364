using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// Registration with a phone number and its verification code; after a WeChat login of a new user
    /// it binds the phone number instead.
    /// </summary>
    public partial class RegisterFreeView : UserControl
    {
        public RegisterFreeView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (RegisterFreeViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(null))
                vm.LoadedCommand.Execute(null);
        }
    }
}
