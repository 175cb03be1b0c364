using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.OSSLogin;

namespace NorriNor.Views
{
    /// <summary>
    /// Single sign-on: finds the server by the e-mail address or by its domain name.
    /// </summary>
    public partial class SSOLoginView : UserControl
    {
        public SSOLoginView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (OSSLoginViewModel)DataContext;
            if (vm.WinLoadCommand.CanExecute(null))
                vm.WinLoadCommand.Execute(null);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var vm = (OSSLoginViewModel)DataContext;
            if (vm.TextChangedCommnand.CanExecute(null))
                vm.TextChangedCommnand.Execute(null);
        }
    }
}
