namespace NorriNor.EventHandlers
{
    /// <summary>
    /// The share bars are to show their full set of buttons (sent from the tray menu).
    /// </summary>
    public class ShowMoreControlBarsEventArg : System.EventArgs
    {
    }
}
