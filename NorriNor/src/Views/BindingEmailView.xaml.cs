using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.Views
{
    /// <summary>
    /// Asks for the account password before a new e-mail address is bound.
    /// </summary>
    public partial class BindingEmailView : UserControl
    {
        public BindingEmailView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (BindingEmailViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(vm))
                vm.LoadedCommand.Execute(vm);
        }
    }
}
