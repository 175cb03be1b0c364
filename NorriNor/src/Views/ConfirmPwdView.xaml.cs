using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// Password reset, last step: the new password, twice.
    /// </summary>
    public partial class ConfirmPwdView : UserControl
    {
        public ConfirmPwdView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (ConfirmPwdViewModel)DataContext;
            if (vm.LoadCommand.CanExecute(null))
                vm.LoadCommand.Execute(null);
        }
    }
}
