using System.Windows.Controls;

namespace NorriNor.Views
{
    /// <summary>
    /// Tells that the new password is set and leads back to the login.
    /// </summary>
    public partial class RepeatPwdSucView : UserControl
    {
        public RepeatPwdSucView()
        {
            InitializeComponent();
        }
    }
}
