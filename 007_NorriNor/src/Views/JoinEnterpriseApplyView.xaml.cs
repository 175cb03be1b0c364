using System.Windows;
using NorriNor.Helpers;

namespace NorriNor.Views
{
    /// <summary>
    /// Tells that the application to join a company was sent and awaits review.
    /// </summary>
    public partial class JoinEnterpriseApplyView : Window
    {
        public JoinEnterpriseApplyView()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            WindowOprHelper.CloseWindow(nameof(JoinEnterpriseApplyView));
        }
    }
}
