using System.Windows;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// Asks a new account for its nickname and picture before the main window opens.
    /// </summary>
    public partial class FinishNickNameView : Window
    {
        public FinishNickNameView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (FinishNickNameViewModel)DataContext;
            if (vm.WinLoadCommand.CanExecute(null))
                vm.WinLoadCommand.Execute(null);
        }
    }
}
