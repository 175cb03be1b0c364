using System.Windows;

namespace NorriNor.Views
{
    /// <summary>
    /// Hosts the binding pages of the e-mail address and the phone number
    /// (BindingViewModel.SelectedUserControl).
    /// </summary>
    public partial class BindingView : Window
    {
        public BindingView()
        {
            InitializeComponent();
        }
    }
}
