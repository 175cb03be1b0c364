namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示无线共享失败原因
    /// </summary>
    public enum WirelessShareFailEnum
    {
        /// <summary>
        /// 无原因
        /// </summary>
        None = 0,

        /// <summary>
        /// 未通过认证
        /// </summary>
        UnValidationNum = 1
    }
}
