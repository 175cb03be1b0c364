using System.ComponentModel;
using System.Windows;
using NorriNor.ViewModels.JoinEnterprise;

namespace NorriNor.Views
{
    /// <summary>
    /// Applies to join a company by its number.
    /// </summary>
    public partial class JoinEnterpriseView : Window
    {
        public JoinEnterpriseView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (JoinEnterpriseViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(null))
                vm.LoadedCommand.Execute(null);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var vm = (JoinEnterpriseViewModel)DataContext;
            if (vm.ClosingCommand.CanExecute(null))
                vm.ClosingCommand.Execute(null);
        }
    }
}
