using System.Windows;

namespace NorriNor.Controls.Base
{
    /// <summary>
    /// A question with a confirm and a cancel button; ShowDialog returns true for confirm and
    /// false otherwise.
    /// </summary>
    public partial class CustomOkCancelBox : Window
    {
        public CustomOkCancelBox(string title, string message, string okText, string cancelText)
        {
            InitializeComponent();
            Title = title;
            TitleText.Text = title;
            MessageText.Text = message;
            OkButton.Content = okText;
            CancelButton.Content = cancelText;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
