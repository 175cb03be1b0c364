using System;
using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// The settings window: a menu of pages and the page chosen (SelectUctrol).
    /// </summary>
    public partial class SettingView : Window
    {
        public SettingView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (SettingViewModel)DataContext;
            if (vm.LoadedCommand.CanExecute(null))
                vm.LoadedCommand.Execute(null);
        }

        private void Menu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var vm = (SettingViewModel)DataContext;
            if (vm.SelectionChangedCommand.CanExecute(null))
                vm.SelectionChangedCommand.Execute(null);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            var vm = (SettingViewModel)DataContext;
            if (vm.WinCloseCommand.CanExecute(null))
                vm.WinCloseCommand.Execute(null);
        }
    }
}
