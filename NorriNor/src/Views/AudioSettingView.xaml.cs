using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// Audio settings: speaker and microphone with their tests, microphone options and echo
    /// cancellation.
    /// </summary>
    public partial class AudioSettingView : UserControl
    {
        public AudioSettingView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (AudioSettingViewModel)DataContext;
            var parameter = new EventCommandParameter { Sender = this, EventArgs = e };
            if (vm.LoadCommand.CanExecute(parameter))
                vm.LoadCommand.Execute(parameter);
        }

        private void Speaker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var vm = (AudioSettingViewModel)DataContext;
            if (vm.SpeakerSelectionChangeCommand.CanExecute(null))
                vm.SpeakerSelectionChangeCommand.Execute(null);
        }

        private void Microphone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var vm = (AudioSettingViewModel)DataContext;
            if (vm.MicrophoneSelectionChangeCommand.CanExecute(null))
                vm.MicrophoneSelectionChangeCommand.Execute(null);
        }

        private void AEC_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var vm = (AudioSettingViewModel)DataContext;
            if (vm.AECSelectionChangeCommand.CanExecute(null))
                vm.AECSelectionChangeCommand.Execute(null);
        }
    }
}
