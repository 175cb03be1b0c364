namespace XmppService.XmppEnum
{
    /// <summary>
    /// 表示视频呼叫类型
    /// </summary>
    public enum VideoCallMessageEnum
    {
        /// <summary>
        /// 接收拜访呼叫
        /// </summary>
        Incoming = 0,

        /// <summary>
        /// 拜访呼叫接听
        /// </summary>
        Answer = 1,

        /// <summary>
        /// 挂断
        /// </summary>
        Hungup = 2,

        /// <summary>
        /// 音视频设备改变
        /// </summary>
        DeviceChange = 3,

        /// <summary>
        /// 屏幕视频改变
        /// </summary>
        ScreenChange = 4,

        /// <summary>
        /// 设置sdp接收的信息
        /// </summary>
        AcceptSDP = 5,

        /// <summary>
        /// 设置连通性信息
        /// </summary>
        AcceptCandidata = 6,

        /// <summary>
        /// 获取呼叫信息(音视频、屏幕分享信息)
        /// </summary>
        AcceptIncomingInfo = 7,

        /// <summary>
        /// 版本不同
        /// </summary>
        DiffVersion = 8,

        /// <summary>
        /// 第三方处理
        /// </summary>
        ThirdPartyDeal = 9,

        /// <summary>
        /// 视频拜访共享状态改变 
        /// </summary>
        ScreenStateChange=10,

        /// <summary>
        /// 视频拜访Start自己分享
        /// </summary>
        SelfShareStart=11,
        /// <summary>
        /// The remaining call events that CallService's handler lists
        /// </summary>
        InControl = 12,
        AnswerWaitingTimeout = 13,
        Offer = 14
    }
}
