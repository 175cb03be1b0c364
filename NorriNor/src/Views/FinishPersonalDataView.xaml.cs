using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// The last registration step: picture, nickname and password of the new account.
    /// </summary>
    public partial class FinishPersonalDataView : UserControl
    {
        public FinishPersonalDataView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (FinishPersonDataViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(null))
                vm.LoadedCommand.Execute(null);
        }
    }
}
