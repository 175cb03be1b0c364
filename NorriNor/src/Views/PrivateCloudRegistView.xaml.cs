using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.PrivateCloud;

namespace NorriNor.Views
{
    /// <summary>
    /// Registers an account on a private server.
    /// </summary>
    public partial class PrivateCloudRegistView : UserControl
    {
        public PrivateCloudRegistView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (PrivateCloudRegistViewModel)DataContext;
            if (vm.LoadCommand.CanExecute(null))
                vm.LoadCommand.Execute(null);
        }
    }
}
