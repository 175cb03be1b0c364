namespace NorriNor.EventHandlers
{
    /// <summary>
    /// The screen share bar was closed: the meeting screen stops the share and restores itself.
    /// </summary>
    public class ExitShareEventArg : System.EventArgs
    {
    }
}
