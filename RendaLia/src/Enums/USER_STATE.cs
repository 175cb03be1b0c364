namespace RendaLia.Enums
{
    /// <summary>
    /// 用户状态
    /// </summary>
    public enum USER_STATE
    {
        /// <summary>
        /// Only STATE_ONLINE is pinned to zero; the others follow in declaration order.
        /// </summary>
        STATE_ONLINE = 0,    //正常
        STATE_CALLING,       //呼叫中
        STATE_ROOM_CALL,     //房间通话中
        STATE_UPGRADE,       //升级中
    };
}
