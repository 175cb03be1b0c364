using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 选择共享内容：屏幕或窗口
    /// A command that takes an EventCommandParameter gets the element that raised the event
    /// (Sender: this window, the list or the button), the event's args and the view model
    /// (Parameter).
    /// </summary>
    public partial class SelectShareView : Window
    {
        public SelectShareView()
        {
            InitializeComponent();
        }

        private SelectShareViewModel ViewModel => DataContext as SelectShareViewModel;

        private EventCommandParameter Args(object sender, System.EventArgs e)
        {
            return new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = DataContext };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.WinLoadCommand.Execute(Args(this, e));

        private void Window_Closing(object sender, CancelEventArgs e) => ViewModel?.ClosingCommand.Execute(null);

        private void Windows_ScrollChanged(object sender, ScrollChangedEventArgs e) => ViewModel?.ScrollChanged.Execute(Args(e.OriginalSource, e));

        private void StartShare_Click(object sender, RoutedEventArgs e) => ViewModel?.StartShareCommand.Execute(Args(sender, e));
    }
}
