namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示房间状态改变消息类型
    /// </summary>
    public enum RoomStateChangedEnum
    {
        /// <summary>
        /// 成员加入
        /// </summary>
        MemberJoin = 0,

        /// <summary>
        /// 成员离开
        /// </summary>
        MemberLeave = 1,

        /// <summary>
        /// 主控改变
        /// </summary>
        HostChanged = 2,

        /// <summary>
        /// 是否加锁
        /// </summary>
        JoinLockChanged = 3,

        /// <summary>
        /// 全场静音
        /// </summary>
        MuteChanged = 4,

        /// <summary>
        /// 授权成员麦克风权限
        /// </summary>
        MemberMicChanged = 5,

        /// <summary>
        /// 授权成员是否具备扬声器权限
        /// </summary>
        MemberSpeakerChanged = 6,

        /// <summary>
        /// 授权成员摄像头权限
        /// </summary>
        MemberCamChanged = 7,

        /// <summary>
        /// 是否是联席主席
        /// </summary>
        CohostChanged = 8,

        /// <summary>
        /// 是否是主讲人
        /// </summary>
        PresenterChanged = 9,

        /// <summary>
        /// 成员设备共享
        /// </summary>
        MemberShareChanged = 10,

        /// <summary>
        /// 共享状态改变
        /// </summary>
        ShareStateChanged = 11,

        /// <summary>
        /// 允许聊天
        /// </summary>
        ChatPermissionChanged = 12,

        /// <summary>
        /// 聊天消息
        /// </summary>
        MemberChat = 13,

        /// <summary>
        /// srs播放地址
        /// </summary>
        SrsPlay = 14,

        /// <summary>
        /// phone member share changed
        /// </summary>
        PhoneShareChanged = 15,

        /// <summary>
        /// 修改昵称
        /// </summary>
        ChangeNickName = 16,

        /// <summary>
        /// phone white board share changed
        /// </summary>
        WhiteBoardShareChanged = 17,
    }
}
