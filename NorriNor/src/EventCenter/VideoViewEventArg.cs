namespace NorriNor.EventCenter
{
    /// <summary>
    /// A tip for the meeting screen; TipText is the language key of the text.
    /// </summary>
    public class VideoViewEventArg : System.EventArgs
    {
        public string TipText { get; set; }
    }
}
