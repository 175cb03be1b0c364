using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.PrivateCloud;

namespace NorriNor.Views
{
    /// <summary>
    /// Binds a phone number on a private server, confirmed by the account password.
    /// </summary>
    public partial class PrivateCloudBindingPhoneView : UserControl
    {
        public PrivateCloudBindingPhoneView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (PrivateCloudBindingPhoneViewModel)DataContext;
            if (vm.LoadCommand.CanExecute(null))
                vm.LoadCommand.Execute(null);
        }
    }
}
