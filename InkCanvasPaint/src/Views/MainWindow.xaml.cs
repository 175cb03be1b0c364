using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MToolKit.MVVM.Framework;

using InkCanvasPaint.ViewModels;

namespace InkCanvasPaint.Views
{
    /// <summary>
    /// The screen pen: a transparent top-most window over the whole screen with an InkCanvas and
    /// the tool menus. Each event hands its view model command an EventCommandParameter whose
    /// Parameter is this window, which is what the commands read.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainWindowsViewModel();
        }

        private MainWindowsViewModel ViewModel
        {
            get { return DataContext as MainWindowsViewModel; }
        }

        private void Run(ICommand command, object sender, EventArgs e)
        {
            command.Execute(new EventCommandParameter { Sender = sender as DependencyObject, EventArgs = e, Parameter = this });
        }

        /// <summary>
        /// A list's first selection comes from its binding as the view model's lists fill it, not
        /// from the user; only a change from one entry to another goes on.
        /// </summary>
        private void RunOnChange(ICommand command, object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0) Run(command, sender, e);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Run(ViewModel.WindowLoadedCommand, sender, e);
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            Run(ViewModel.BtnExitCommand, sender, e);
        }

        private void ListMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RunOnChange(ViewModel.ListSelectionChangedCommand, sender, e);
        }

        private void ListMenu_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Run(ViewModel.ListBoxMenuClickCommand, sender, e);
        }

        private void Pen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RunOnChange(ViewModel.PenSelectionChangedCommand, sender, e);
        }

        private void RubberModel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RunOnChange(ViewModel.RubberModelChangeCommand, sender, e);
        }

        private void RubberSize_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Run(ViewModel.RubberSizeOpenCommand, sender, e);
        }

        private void RubberSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RunOnChange(ViewModel.RubberSizeChangeCommand, sender, e);
        }
    }
}
