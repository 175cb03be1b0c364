namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// Identity-change notice for a conference number.
    /// </summary>
    internal class SendIdentityChangeModel
    {
        /// <summary>
        /// 会议号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 会议是否结束
        /// </summary>
        public bool States { get; set; }
    }
}
