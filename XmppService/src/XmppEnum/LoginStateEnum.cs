namespace XmppService.XmppEnum
{
    /// <summary>
    /// Login State Event
    /// </summary>
    public enum LoginStateEnum
    {
        /// <summary>
        /// no state
        /// </summary>
        None = 0,
        /// <summary>
        /// Start is 1 and Closed is 4 by implicit numbering. A logoff from another device is
        /// reported as Closed.
        /// </summary>
        Start,
        /// <summary>
        /// the state open by locale, is the state between CLASS_END and OPEN by xmppStream event
        /// </summary>
        Opening,
        /// <summary>
        /// the state notice by xmppStream to service
        /// </summary>
        Open,
        /// <summary>
        /// the state notice by xmppStream to service
        /// </summary>
        Closed
    }
}
