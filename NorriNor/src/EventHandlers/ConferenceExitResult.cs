using NorriNor.Models;

namespace NorriNor.EventHandlers
{
    /// <summary>
    /// What the user chose when closing the meeting screen, and whether the window closes.
    /// </summary>
    public class ConferenceExitResult
    {
        public ExitAction Action { get; set; }

        public bool ShouldCloseWindow { get; set; }
    }
}
