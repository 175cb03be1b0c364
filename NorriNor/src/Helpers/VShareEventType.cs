namespace NorriNor.Helpers
{
    /// <summary>
    /// What a high-speed share connection reports (IVShareService.OnVShareMessage): a message
    /// received (an ErrorMessage when the big screen fails), an exception, or the big screen
    /// disconnecting.
    /// </summary>
    public enum EventType
    {
        None,
        Receive,
        Exception,
        Disconnect
    }
}
