namespace XmppService.XmppEnum
{
    /// <summary>
    /// XMPP登录的resource类型
    /// </summary>
    internal enum LoginResourceType
    {
        /// <summary>
        /// windows
        /// </summary>
        RESOURCE_WINDOWS_PC = 0,

        /// <summary>
        /// 机顶盒
        /// </summary>
        RESOURCE_STB = 1,

        /// <summary>
        /// TV
        /// </summary>
        RESOURCE_ANDROID_TV = 2,

        /// <summary>
        /// Mobile phone
        /// </summary>
        RESOURCE_ANDROID_PHONE = 3,

        /// <summary>
        /// IOS mobile phone
        /// </summary>
        RESOURCE_IOS = 4,
    }
}
