using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 会议聊天窗口（从侧边栏弹出）
    /// </summary>
    public partial class ConferenceChatView : Window
    {
        public ConferenceChatView()
        {
            InitializeComponent();
        }

        private ConferenceChatViewModel ViewModel => DataContext as ConferenceChatViewModel;

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) => ViewModel?.WindowSizeChangedCommand.Execute(this);

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.DroapMoveCommand.Execute(null);
    }
}
