namespace RendaLia.Models.Json
{
    /// <summary>
    /// ICE candidate payload. Index is sent as a string.
    /// </summary>
    class P2PCandidateContentModel
    {
        /// <summary>
        /// sdp内容
        /// </summary>
        public string sdp { get; set; }
        /// <summary>
        /// 媒体属性
        /// </summary>
        public string mid { get; set; }
        /// <summary>
        /// group属性
        /// </summary>
        public string index { get; set; }
    }
}
