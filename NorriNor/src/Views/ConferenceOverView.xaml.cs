using System;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 会议已结束的提示，倒计时后自动关闭
    /// </summary>
    public partial class ConferenceOverView : Window
    {
        public ConferenceOverView()
        {
            InitializeComponent();
            Closed += Window_Closed;
        }

        private ConferenceOverViewModel ViewModel => DataContext as ConferenceOverViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.WindowLoadCommand.Execute(null);

        /// <summary>
        /// However the notice closes, its key is freed so that it can show again.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) => WindowOprHelper.RemoveWindowInstance(nameof(ConferenceOverView));

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => ViewModel?.MouseLeftButtonDownCommand.Execute(null);
    }
}
