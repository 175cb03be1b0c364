namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// 流媒体请求结果
    /// </summary>
    public class SendMemberShareModel
    {
        /// <summary>
        /// 请求结果 True为请求成功
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// 请求共享信号源的目的会场号码，也就是本会场号码
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 请求共享信号源的客户端平台，目前取值 "mac/windows"
        /// </summary>
        public string Platform { get; set; }
    }
}
