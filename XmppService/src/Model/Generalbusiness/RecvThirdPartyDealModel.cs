namespace XmppService.Model.Generalbusiness
{
    /// <summary>
    /// Reply to a third-party collaboration request. accept is 0 for refuse and 1 for accept.
    /// meeting and mediaType pick the kind of conference to join.
    /// </summary>
    internal class RecvThirdPartyDealModel
    {
        public string action { get; set; }

        /// <summary>
        /// 协作方jid
        /// </summary>
        public string jid { get; set; }

        /// <summary>
        /// sessionid
        /// </summary>
        public string sid { get; set; }

        /// <summary>
        /// 协作方反馈：0拒绝，1接受
        /// </summary>
        public int accept { get; set; }
        /*************会议加入参数***************/
        /// <summary>
        ///  创建会议：1代表多人会议，0代表点对点会议
        /// </summary>
        public int meeting { get; set; }
        /// <summary>
        ///  媒体类型 0语音  1视频  2多媒体协同
        /// </summary>
        public int mediaType { get; set; }
        /// <summary>
        /// 第三方协助呼叫发起者昵称
        /// </summary>
        public string nickName { get; set; }
        /// <summary>
        /// 密码：点对点：可以不传，使用创建接口中返回的passwd值 
        /// </summary>
        public string joinPsw { get; set; }

        /// <summary>
        /// 发起第三方会议号人的头像
        /// </summary>
        public string avatarID { get; set; }
    }
}
