using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// The settings page About: version, service phone and the links.
    /// </summary>
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (AboutViewModel)DataContext;
            if (vm.WinLoadedCommand.CanExecute(null))
                vm.WinLoadedCommand.Execute(null);
        }
    }
}
