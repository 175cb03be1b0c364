using System.Windows.Controls;

namespace NorriNor.Views
{
    /// <summary>
    /// Sets a new password for an account of a private server.
    /// </summary>
    public partial class PrivateCloudForgetPassView : UserControl
    {
        public PrivateCloudForgetPassView()
        {
            InitializeComponent();
        }
    }
}
