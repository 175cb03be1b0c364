using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// The settings page of the own account: picture, nickname, bound phone and e-mail, company and
    /// logout.
    /// </summary>
    public partial class PersonalDataView : UserControl
    {
        public PersonalDataView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (PersonDataViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(null))
                vm.LoadedCommand.Execute(null);
        }

        private void NickBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var vm = (PersonDataViewModel)DataContext;
            if (vm.EditBoxLoseFocus.CanExecute(null))
                vm.EditBoxLoseFocus.Execute(null);
        }
    }
}
