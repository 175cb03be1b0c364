namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示协议类型
    /// </summary>
    public enum ProtocolEnum
    {
        /// <summary>
        /// XMPP协议
        /// </summary>
        XMPP = 0,

        /// <summary>
        /// H323协议
        /// </summary>
        H323,

        /// <summary>
        /// SIP协议
        /// </summary>
        SIP
    }
}
