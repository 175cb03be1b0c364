using System.Windows;

namespace NorriNor.Views
{
    /// <summary>
    /// Shown while a login runs; closing or cancelling it ends the program.
    /// </summary>
    public partial class LoginInView : Window
    {
        public LoginInView()
        {
            InitializeComponent();
        }
    }
}
