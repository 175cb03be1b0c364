using System;
using System.Windows;
using NorriNor.Helpers;

namespace NorriNor.Views
{
    /// <summary>
    /// Asks to confirm DIYComfirmViewModel.Tip, with its SecondTip and the text of its confirm
    /// button; shown as a dialog whose result is the answer. Its caller sets the DataContext.
    /// </summary>
    public partial class DIYComfirmView : Window
    {
        public DIYComfirmView()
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
            WindowOprHelper.RemoveWindowInstance(nameof(DIYComfirmView));
        }
    }
}
