namespace XmppService.XmppEnum
{
    /// <summary>
    /// 用户状态
    /// </summary>
    public enum UserState
    {
        /// <summary>
        /// 可用
        /// </summary>
        Online = 0,
        /// <summary>
        /// 离开
        /// </summary>
        Presence,
        /// <summary>
        /// 正忙
        /// </summary>
        Upgrade
    }
}
