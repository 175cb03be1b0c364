using System.Windows.Controls;

namespace NorriNor.Views
{
    /// <summary>
    /// Tells that the account is registered and leads back to the login.
    /// </summary>
    public partial class RegistSucView : UserControl
    {
        public RegistSucView()
        {
            InitializeComponent();
        }
    }
}
