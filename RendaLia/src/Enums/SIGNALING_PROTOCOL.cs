namespace RendaLia.Enums
{
    /// <summary>
    /// 信令协议
    /// </summary>
    public enum SIGNALING_PROTOCOL
    {
        /// <summary>
        /// The only member, so every zero-initialised value of this type means XMPP.
        /// </summary>
        PROTOCOL_XMPP = 0//Xmpp协议
    };
}
