using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.PrivateCloud;

namespace NorriNor.Views
{
    /// <summary>
    /// Binds an e-mail address on a private server, confirmed by the account password.
    /// </summary>
    public partial class PrivateCloudBindingEmailView : UserControl
    {
        public PrivateCloudBindingEmailView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (PrivateCloudBindingEmailViewModel)DataContext;
            if (vm.LoadCommand.CanExecute(null))
                vm.LoadCommand.Execute(null);
        }
    }
}
