namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示基本信息(包括自身、他人的信息)消息类型
    /// </summary>
    public enum BasicMessageEnum
    {
        /// <summary>
        /// 自己的信息
        /// </summary>
        SelfInfo = 0,

        /// <summary>
        /// 他人信息
        /// </summary>
        OtherInfo = 1
    }
}
