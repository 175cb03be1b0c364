using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// Login with an e-mail address and a password, with the accounts logged in before.
    /// </summary>
    public partial class AccountLoginView : UserControl
    {
        public AccountLoginView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (AccountLoginViewModel)DataContext;
            if (vm.WinLoadedCommand.CanExecute(null))
                vm.WinLoadedCommand.Execute(null);
        }

        private void UserBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var vm = (AccountLoginViewModel)DataContext;
            var parameter = new EventCommandParameter { Sender = UserBox, EventArgs = e };
            if (vm.UserTextChangedCommand.CanExecute(parameter))
                vm.UserTextChangedCommand.Execute(parameter);
        }
    }
}
