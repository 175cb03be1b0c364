namespace NorriNor.EventHandlers
{
    /// <summary>
    /// The direction of a WhiteBoardArg, given as its sender: Push to the drawing engine, Receive
    /// from it.
    /// </summary>
    public enum Sync_Way
    {
        Push,
        Receive
    }
}
