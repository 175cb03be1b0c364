namespace RendaLia.Models.Json
{
    /// <summary>
    /// 发起
    /// </summary>
    class P2PInitiateContentModel
    {
        /// <summary>
        /// 昵称
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// 被呼叫者mz号
        /// </summary>
        public string mzNumber { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// m站stun
        /// </summary>
        public string stun { get; set; }
        /// <summary>
        /// Turn地址
        /// </summary>
        public string turn { get; set; }

        /// <summary>
        /// 连接类型
        /// </summary>
        public string connectType { get; set; }

        #region 旧的协议数据结构

        /// <summary>
        /// 媒体流类型
        /// </summary>
        public string mediaType { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        public string sdpType { get; set; }

        /// <summary>
        /// offer
        /// </summary>
        public string sdp { get; set; }

        #endregion
        /// <summary>
        /// 被呼叫者jid
        /// </summary>
        public string jid { get; set; }

        /// <summary>
        /// 头像ID
        /// </summary>
        public string avatarID { get; set; }
    }
}
