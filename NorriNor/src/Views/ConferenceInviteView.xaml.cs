using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 邀请成员：输入号码、联系人、通话记录，以及会议链接
    /// </summary>
    public partial class ConferenceInviteView : Window
    {
        public ConferenceInviteView()
        {
            InitializeComponent();
        }

        private ConferenceInviteViewModel ViewModel => DataContext as ConferenceInviteViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        /// <summary>
        /// However the window closes, its key is freed so that the next invite can open it again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(ConferenceInviteView));

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.MouseLeftButtonDownCommand.Execute(null);

        private void InputNumber_TextChanged(object sender, TextChangedEventArgs e) => ViewModel?.InvitTextChanged.Execute(null);

        private void CopyLink_Click(object sender, RoutedEventArgs e)
        {
            ViewModel?.CopyLinkComand.Execute(new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = this });
        }
    }
}
