namespace NorriNor.EventHandlers
{
    /// <summary>
    /// A whiteboard host event, such as "ShowRestartBtn" with the snapshot's image path.
    /// </summary>
    public class PathClipChangedEventArg : System.EventArgs
    {
        public string PathClipType { get; set; }

        public string ImagePath { get; set; }
    }
}
