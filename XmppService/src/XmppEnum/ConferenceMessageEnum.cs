namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示接收会议消息类型
    /// </summary>
    public enum ConferenceMessageEnum
    {
        /// <summary>
        /// 呼叫会议返回
        /// </summary>
        JoinroomResult = 0,

        /// <summary>
        /// 会议状态改变
        /// </summary>
        RoomStateChange = 1,

        /// <summary>
        /// 邀请返回
        /// </summary>
        InviteResult = 2,

        /// <summary>
        /// 会议呼叫邀请
        /// </summary>
        ConfCallIncoming = 3,

        /// <summary>
        /// 主控指令
        /// </summary>
        HostCommand = 4,

        /// <summary>
        /// 共享会议
        /// </summary>
        ShareScreenResult = 5,

        /// <summary>
        /// 同一实体接听处理
        /// </summary>
        IncomingAcceptByOther = 6,

        /// <summary>
        /// 关闭会议
        /// </summary>
        RoomClosed = 7,

        /// <summary>
        /// sdp用于视频升级会议
        /// </summary>
        AcceptSDP = 8,

        /// <summary>
        /// 连通性用于视频升级会议
        /// </summary>
        AcceptCandidata = 9,

        /// <summary>
        /// 会议视频升级会议
        /// </summary>
        VideoCallToConference = 10,
        
        /// <summary>
        /// 开启会议共享之前请求srs的ip以及端口
        /// </summary>
        SetSrsIpAndPort = 11,

        /// <summary>
        /// 开启会议共享之前尝试重启srs失败
        /// </summary>
        SrsRestart = 12,

        /// <summary>
        /// srs不可用
        /// </summary>
        SrsUnavailable = 13,

        /// <summary>
        /// Explicit values 14 to 16 follow SrsUnavailable, so adding a member in the middle would
        /// shift nothing but still needs a new unique number.
        /// </summary>
        msg_cohost_identity_inScheduleMeeting = 14,
  
        msg_cohost_identity_inScheduleMeeting_expire = 15,

        /// <summary>
        /// The last member has no trailing comma; any new member must add one here.
        /// </summary>
        ReconnectRoom = 16

    };
}
