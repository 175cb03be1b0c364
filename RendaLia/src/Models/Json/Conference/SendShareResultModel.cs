namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// Result of a share request sent back for one member.
    /// </summary>
    internal class SendShareResultModel
    {
        /// <summary>
        /// 请求共享结果 true
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// 成员账号
        /// </summary>
        public string Number { get; set; }
    }
}
