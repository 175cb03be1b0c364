using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.Views
{
    /// <summary>
    /// The new phone number and its verification code.
    /// </summary>
    public partial class SubmitBindingPhoneView : UserControl
    {
        public SubmitBindingPhoneView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (SubmitBindingPhoneViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(vm))
                vm.LoadedCommand.Execute(vm);
        }

        private void PhoneBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var vm = (SubmitBindingPhoneViewModel)DataContext;
            if (vm.TextChangeCommand.CanExecute(vm))
                vm.TextChangeCommand.Execute(vm);
        }
    }
}
