using System;
using System.Windows;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 连接信息（会议中各媒体连接的状态）
    /// </summary>
    public partial class PeerCollectionInfoView : Window
    {
        public PeerCollectionInfoView()
        {
            InitializeComponent();
        }

        private PeerCollectionInfoViewModel ViewModel => DataContext as PeerCollectionInfoViewModel;

        private void Window_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        private void Window_Closed(object sender, EventArgs e)
        {
            ViewModel?.ClosedCommand.Execute(null);
            WindowOprHelper.RemoveWindowInstance(nameof(PeerCollectionInfoView));
        }
    }
}
