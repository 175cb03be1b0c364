namespace NorriNor.EventHandlers
{
    /// <summary>
    /// The call's display mode is switched (DisplayMode): the open meeting and share windows close
    /// and the share restarts in the other mode.
    /// </summary>
    public class DisplayModeChangedEventArgs : System.EventArgs
    {
    }
}
