namespace NorriNor.EventHandlers
{
    /// <summary>
    /// Published (with no argument) when the meeting screen must close: removed from the room, or
    /// logged out.
    /// </summary>
    public class VideoViewQuitEventArg : System.EventArgs
    {
    }
}
