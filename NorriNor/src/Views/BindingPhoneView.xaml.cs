using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.Views
{
    /// <summary>
    /// Asks for the account password before a new phone number is bound.
    /// </summary>
    public partial class BindingPhoneView : UserControl
    {
        public BindingPhoneView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (BindingPhoneViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(vm))
                vm.LoadedCommand.Execute(vm);
        }
    }
}
