using System;
using System.Windows;
using NorriNor.Helpers;

namespace NorriNor.Views
{
    /// <summary>
    /// Asks to confirm ComfirmViewModel.Tip; shown as a dialog whose result is the answer.
    /// </summary>
    public partial class ComfirmView : Window
    {
        public ComfirmView()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The dialog is registered when it opens and nothing else removes it, so the next
            // confirmation can open again.
            WindowOprHelper.RemoveWindowInstance(nameof(ComfirmView));
        }
    }
}
