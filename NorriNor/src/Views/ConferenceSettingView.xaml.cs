using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// Meeting settings: the personal meeting number, its name and its join password.
    /// </summary>
    public partial class ConferenceSettingView : UserControl
    {
        public ConferenceSettingView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (ConferenceSettingViewModel)DataContext;
            var parameter = new EventCommandParameter { Sender = this, EventArgs = e };
            if (vm.LoadedComand.CanExecute(parameter))
                vm.LoadedComand.Execute(parameter);
        }

        private void PwdBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var vm = (ConferenceSettingViewModel)DataContext;
            var parameter = new EventCommandParameter { Sender = (TextBox)sender, EventArgs = e };
            if (vm.PwdLostFocus.CanExecute(parameter))
                vm.PwdLostFocus.Execute(parameter);
        }
    }
}
