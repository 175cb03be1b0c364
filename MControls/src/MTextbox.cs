using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MControls.Controls
{
    /// <summary>
    /// Text box that, with IsAllowInputLetterNumber set, takes letters and digits only.
    /// </summary>
    public class MTextbox : TextBox
    {
        public static readonly DependencyProperty IsAllowInputLetterNumberProperty = DependencyProperty.Register("IsAllowInputLetterNumber", typeof(bool), typeof(MTextbox),
            new PropertyMetadata(false));
        public bool IsAllowInputLetterNumber
        {
            get { return (bool)GetValue(IsAllowInputLetterNumberProperty); }
            set { SetValue(IsAllowInputLetterNumberProperty, value); }
        }

        public MTextbox()
        {
            PreviewTextInput += MTextbox_PreviewTextInput;
            PreviewKeyDown += MTextbox_PreviewKeyDown;
        }

        private void MTextbox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (IsAllowInputLetterNumber && !e.Text.All(char.IsLetterOrDigit))
                e.Handled = true;
        }

        /// <summary>
        /// Space raises no PreviewTextInput in a TextBox, so it is blocked on key down.
        /// </summary>
        private void MTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (IsAllowInputLetterNumber && e.Key == Key.Space)
                e.Handled = true;
        }
    }
}
