using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.Models;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 会议聊天内容：消息、接收对象、聊天权限、发送方式与输入框
    /// </summary>
    public partial class ConferenceChatPanel : UserControl
    {
        public ConferenceChatPanel()
        {
            InitializeComponent();
        }

        private ConferenceChatViewModel ViewModel => DataContext as ConferenceChatViewModel;

        /// <summary>
        /// The chat's lists are filled wherever it shows, in its window or in the side bar.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        /// <summary>
        /// Enter, Ctrl+Enter and Alt+S send or break the line as the chosen send mode says; the
        /// commands work on the input box.
        /// </summary>
        private void ChatInput_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (ViewModel == null) return;
            if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.Control)
                ViewModel.InputTextCtrlEnterKeyCommand.Execute(ChatInput);
            else if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.None)
                ViewModel.InputTextEnterKeyCommand.Execute(ChatInput);
            else if (e.SystemKey == Key.S && Keyboard.Modifiers == ModifierKeys.Alt)
                ViewModel.InputTextAltSKeyCommand.Execute(ChatInput);
            else
                return;
            e.Handled = true;
        }

        private void SearchPerson_TextChanged(object sender, TextChangedEventArgs e) => ViewModel?.SearchPersonChangedCommand.Execute(null);

        private void ChatPerson_Click(object sender, RoutedEventArgs e)
        {
            var person = (ChatPersonModel)((FrameworkElement)sender).DataContext;
            ViewModel?.ChatPersonListChangedCommand.Execute(new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = person.Number });
        }

        private void Permission_Click(object sender, RoutedEventArgs e)
        {
            var permission = (ChatPersonModel)((FrameworkElement)sender).DataContext;
            ViewModel?.ChatPermissionListChangedCommand.Execute(new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = permission.Title });
        }

        private void SendMode_Click(object sender, RoutedEventArgs e)
        {
            var mode = (ChatPersonModel)((FrameworkElement)sender).DataContext;
            ViewModel?.ChatSendModeChangedCommand.Execute(new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = mode.Title });
        }
    }
}
