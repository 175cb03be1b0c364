using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.Views
{
    /// <summary>
    /// Unbinds the e-mail address.
    /// </summary>
    public partial class UnBindingEmailView : UserControl
    {
        public UnBindingEmailView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (UnBindingEmailViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(null))
                vm.LoadedCommand.Execute(null);
        }
    }
}
