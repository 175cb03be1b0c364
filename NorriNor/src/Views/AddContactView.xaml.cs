using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 添加/修改联系人（对话框，DataContext由打开者设置）
    /// </summary>
    public partial class AddContactView : Window
    {
        public AddContactView()
        {
            InitializeComponent();
        }

        private AddContactViewModel ViewModel => DataContext as AddContactViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.WinLoadedCommand.Execute(null);

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.WinClosingCommand.Execute(null);

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.MouseLeftButtonDowm.Execute(null);
    }
}
