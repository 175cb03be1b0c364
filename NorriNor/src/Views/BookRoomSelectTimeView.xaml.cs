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
    /// 预约会议室：选择会议室与时间段，再填写会议信息
    /// </summary>
    public partial class BookRoomSelectTimeView : Window
    {
        private readonly BookRoomSelectTimeViewModel viewModel;

        public BookRoomSelectTimeView()
        {
            InitializeComponent();
            viewModel = DataContext as BookRoomSelectTimeViewModel;
            // The view model asks for the room list to scroll back up when its filter changes.
            if (viewModel != null)
                viewModel.ScrollToTopRequested += ScrollToTop;
            Closed += (s, e) => { if (viewModel != null) viewModel.ScrollToTopRequested -= ScrollToTop; };
        }

        private void ScrollToTop() => RoomScroll.ScrollToTop();

        private void Window_Loaded(object sender, RoutedEventArgs e) => viewModel?.WinLoadCommand.Execute(this);

        private void Window_Closing(object sender, CancelEventArgs e) => viewModel?.WinClosingCommand.Execute(null);

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            viewModel?.WinMoveCommand.Execute(new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = this });
        }

        private void RoomName_TextChanged(object sender, TextChangedEventArgs e) => viewModel?.TbxTextChanged.Execute(null);

        private void RoomScroll_ScrollChanged(object sender, ScrollChangedEventArgs e) => viewModel?.ScrollViewerScrollChangedCommand.Execute(sender);

        private void Confirm_MouseEnter(object sender, MouseEventArgs e) => viewModel?.ConfirmMouseEnterCommand.Execute(null);

        private void Password_SelectionChanged(object sender, SelectionChangedEventArgs e) => viewModel?.CbxSelectionChangedCommand.Execute(null);

        private void Loading_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => viewModel?.CloseLoadingCommand.Execute(null);

        private void Slot_MouseEnter(object sender, MouseEventArgs e) => viewModel?.TimeSelectorMouseEnterCommand.Execute(((FrameworkElement)sender).DataContext);

        private void Slot_MouseLeave(object sender, MouseEventArgs e) => viewModel?.TimeSelectorMouseLeaveCommand.Execute(((FrameworkElement)sender).DataContext);

        private void Slot_MouseMove(object sender, MouseEventArgs e) => viewModel?.TimeSelectorMouseMoveCommand.Execute(((FrameworkElement)sender).DataContext);

        private void Slot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => viewModel?.TimeSelectorClickCommand.Execute(((FrameworkElement)sender).DataContext);
    }
}
