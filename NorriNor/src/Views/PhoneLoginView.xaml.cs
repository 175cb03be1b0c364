using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// Login with a phone number and a password or a verification code, with the numbers logged in
    /// before.
    /// </summary>
    public partial class PhoneLoginView : UserControl
    {
        public PhoneLoginView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (PhoneLoginViewModel)DataContext;
            if (vm.WinLoaded.CanExecute(null))
                vm.WinLoaded.Execute(null);
        }

        private void UserBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var vm = (PhoneLoginViewModel)DataContext;
            var parameter = new EventCommandParameter { Sender = UserBox, EventArgs = e };
            if (vm.UserTextChangedCommand.CanExecute(parameter))
                vm.UserTextChangedCommand.Execute(parameter);
        }
    }
}
