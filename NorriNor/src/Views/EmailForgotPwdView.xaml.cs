using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// Password reset, first step: the e-mail address and its verification code. A code is asked for only
    /// while the address is well formed (EmailIsVaild).
    /// </summary>
    public partial class EmailForgotPwdView : UserControl
    {
        public EmailForgotPwdView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (EmailForgotPwdViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(vm))
                vm.LoadedCommand.Execute(vm);
        }

        private void EmailBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var vm = (EmailForgotPwdViewModel)DataContext;
            vm.EmailIsVaild = Regex.IsMatch(((TextBox)sender).Text, @"^[A-Za-z\d]+([-_.][A-Za-z\d]+)*@([A-Za-z\d]+[-.])+[A-Za-z\d]{2,4}$");
        }
    }
}
