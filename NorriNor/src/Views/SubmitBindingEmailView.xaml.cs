using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.Views
{
    /// <summary>
    /// The new e-mail address and its verification code. A code is asked for only while the
    /// address is well formed (IsValidation).
    /// </summary>
    public partial class SubmitBindingEmailView : UserControl
    {
        public SubmitBindingEmailView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (SubmitBindingEmailViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(vm))
                vm.LoadedCommand.Execute(vm);
        }

        private void EmailBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var vm = (SubmitBindingEmailViewModel)DataContext;
            vm.IsValidation = Regex.IsMatch(((TextBox)sender).Text, @"^[A-Za-z\d]+([-_.][A-Za-z\d]+)*@([A-Za-z\d]+[-.])+[A-Za-z\d]{2,4}$");
        }
    }
}
