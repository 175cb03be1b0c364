using System.Windows.Controls;

namespace NorriNor.Views
{
    /// <summary>
    /// Shows the account number a private server gave the new account.
    /// </summary>
    public partial class PrivateCloudRegistSucView : UserControl
    {
        public PrivateCloudRegistSucView()
        {
            InitializeComponent();
        }
    }
}
