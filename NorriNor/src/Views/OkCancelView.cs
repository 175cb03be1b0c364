using NorriNor.Controls.Base;

namespace NorriNor.Views
{
    /// <summary>
    /// The confirm box of the meeting management window: CustomOkCancelBox with the text before
    /// the title.
    /// </summary>
    public class OkCancelView : CustomOkCancelBox
    {
        public OkCancelView(string text, string title, string okText, string cancelText)
            : base(title, text, okText, cancelText)
        {
        }
    }
}
