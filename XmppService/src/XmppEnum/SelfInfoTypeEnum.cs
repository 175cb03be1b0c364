namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示设置自己信息的消息类型
    /// </summary>
    public enum SelfInfoTypeEnum
    {
        /// <summary>
        /// 设置昵称
        /// </summary>
        NickName = 0,
        /// <summary>
        /// 设置会议密码
        /// </summary>
        ConfPws = 1,
        /// <summary>
        /// 设置头像
        /// </summary>
        Avator = 2
    }
}
