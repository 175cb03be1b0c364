using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 主界面：首页（会议）与通讯录
    /// </summary>
    public partial class MainView : Window
    {
        public MainView()
        {
            InitializeComponent();
        }

        private MainViewModel ViewModel => DataContext as MainViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel?.WinLoadedCommand.Execute(null);
        }

        /// <summary>
        /// The code that closes the window on purpose (exit, logout, a new login) sets
        /// LoginVM.IsCloseMainView first; any other close (Alt+F4) does what the close button does:
        /// to the tray or out of the program.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (ViewModelLocator.GetInstance().LoginVM.IsCloseMainView) return;
            e.Cancel = true;
            ViewModel?.CloseCommand.Execute(null);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ViewModel?.WinClosedCommand.Execute(null);
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel?.MouseButtonLeftDownClick.Execute(new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = this });
        }

        private void CallNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            ViewModel?.CallNumberChangedCommand.Execute(null);
        }

        /// <summary>
        /// The enterprise name opens the menu of a member (exit, create) or, with no enterprise,
        /// the menu to join or create one; leaving it closes the menu unless the pointer enters it.
        /// </summary>
        private void EnterpriseName_MouseEnter(object sender, MouseEventArgs e)
        {
            if (ViewModel == null) return;
            if (ViewModel.NoEnterpriseTipVisibility == Visibility.Visible)
                ViewModel.ShowNoEnterpriseCommand.Execute(null);
            else
                ViewModel.ShowHasEnterpriseCommand.Execute(null);
        }

        private void EnterpriseName_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ViewModel == null) return;
            if (ViewModel.ShowNoEnterpriseMenu)
                ViewModel.NoEnterpriseBtnMouseLeaveCommand.Execute(null);
            else
                ViewModel.HasEnterpriseBtnMouseLeaveCommand.Execute(null);
        }

        private void EnterprisePopup_MouseEnter(object sender, MouseEventArgs e)
        {
            if (ViewModel == null) return;
            if (ViewModel.ShowNoEnterpriseMenu)
                ViewModel.NoEnterprisePopMouseEnterCommand.Execute(null);
            else
                ViewModel.HasEnterprisePopMouseEnterCommand.Execute(null);
        }

        private void EnterprisePopup_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ViewModel == null) return;
            if (ViewModel.ShowNoEnterpriseMenu)
                ViewModel.NoEnterprisePopMouseLeaveCommand.Execute(null);
            else
                ViewModel.HasEnterprisePopMouseLeaveCommand.Execute(null);
        }
    }
}
