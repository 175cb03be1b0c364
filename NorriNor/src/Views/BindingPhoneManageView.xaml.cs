using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.Views
{
    /// <summary>
    /// The bound phone number, to change or unbind.
    /// </summary>
    public partial class BindingPhoneManageView : UserControl
    {
        public BindingPhoneManageView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (BindingPhoneManageViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(null))
                vm.LoadedCommand.Execute(null);
        }
    }
}
