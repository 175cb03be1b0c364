using System;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 会议成员管理窗口（从侧边栏弹出）
    /// </summary>
    public partial class ConferenceManageView : Window
    {
        public ConferenceManageView()
        {
            InitializeComponent();
        }

        private ConferenceManageViewModel ViewModel => DataContext as ConferenceManageViewModel;

        /// <summary>
        /// However the window closes, its key is freed so that it can open again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(ConferenceManageView));

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) => ViewModel?.SizeChangedCommand.Execute(this);

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.DragMoveCommand.Execute(null);
    }
}
