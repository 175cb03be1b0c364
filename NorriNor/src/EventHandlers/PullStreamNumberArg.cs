namespace NorriNor.EventHandlers
{
    /// <summary>
    /// The first frame of a member's stream arrived.
    /// </summary>
    public class PullStreamNumberArg : System.EventArgs
    {
        public string Number { get; set; }
    }
}
