using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.Views
{
    /// <summary>
    /// The bound e-mail address, to change or unbind.
    /// </summary>
    public partial class BindingEmailManageView : UserControl
    {
        public BindingEmailManageView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (BindingEmailManageViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(null))
                vm.LoadedCommand.Execute(null);
        }
    }
}
