using System.Windows;
using System.Windows.Controls;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 会议成员管理内容：成员、搜索、发言人、锁定会议与全体静音
    /// </summary>
    public partial class ConferenceManagePanel : UserControl
    {
        public ConferenceManagePanel()
        {
            InitializeComponent();
        }

        private ConferenceManageViewModel ViewModel => DataContext as ConferenceManageViewModel;

        /// <summary>
        /// The member list is set up wherever it shows, in its window or in the side bar.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => ViewModel?.LoadedCommand.Execute(null);

        private void SearchPerson_TextChanged(object sender, TextChangedEventArgs e) => ViewModel?.SearchPersonChangedCommand.Execute(null);

        /// <summary>
        /// The member's actions open under their "more" button.
        /// </summary>
        private void MoreButton_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            button.ContextMenu.PlacementTarget = button;
            button.ContextMenu.IsOpen = true;
        }
    }
}
