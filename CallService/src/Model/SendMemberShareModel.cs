namespace CallService.Model
{
    /// <summary>
    /// 发送会中分享成功的模型
    /// </summary>
    public class SendMemberShareModel
    {
        /// <summary>
        /// true为发送会中分享消息成功, false为发送会中分享消息失败
        /// </summary>
        public bool Result { get; set; }
        /// <summary>
        /// 会中成员号码
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// 会中成员平台
        /// </summary>
        public string Platform { get; set; }
    }
}
