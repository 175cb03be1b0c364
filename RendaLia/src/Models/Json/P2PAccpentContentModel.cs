namespace RendaLia.Models.Json
{
    /// <summary>
    /// P2P answer payload. The lowercase property names serialize exactly as written.
    /// </summary>
    class P2PAccpentContentModel
    {
      
        /// <summary>
        /// 媒体类型(A/V/D)
        /// </summary>
        public string mediaType { get; set; }
        /// <summary>
        /// 类型(answer)
        /// </summary>
        public string sdpType { get; set; }
        /// <summary>
        /// offer
        /// </summary>
        public string sdp { get; set; }
    }
}
