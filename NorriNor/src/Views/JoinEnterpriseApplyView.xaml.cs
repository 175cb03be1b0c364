using System;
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
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Removed here however the window closes, so the next application can open it again.
            WindowOprHelper.RemoveWindowInstance(nameof(JoinEnterpriseApplyView));
        }
    }
}
