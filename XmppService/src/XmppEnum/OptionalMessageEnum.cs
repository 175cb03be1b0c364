namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示可选的消息类型(联系人、配置)
    /// </summary>
    public enum OptionalMessageEnum
    {
        /// <summary>
        /// 增加联系人
        /// </summary>
        ContactAdd = 0,

        /// <summary>
        /// 更新联系人
        /// </summary>
        ContactUpdate = 1,

        /// <summary>
        /// 删除联系人
        /// </summary>
        ContactDelete = 2,

        /// <summary>
        /// 得到联系人列表
        /// </summary>
        GetContacts = 3,

        /// <summary>
        /// 得到token用于获取通讯录
        /// </summary>
        GetWebToken = 4,

        /// <summary>
        /// 获取配置
        /// </summary>
        GetConfiguration = 5,

        /// <summary>
        /// 通知有工作台消息
        /// </summary>
        GetNoticeRBook=6,
    }
}
