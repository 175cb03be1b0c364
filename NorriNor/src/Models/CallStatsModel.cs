namespace NorriNor.Models
{
    /// <summary>
    /// One stream's statistics from the media engine's call-stats JSON (CallStatsEventArg).
    /// </summary>
    public class CallStatsModel
    {
        public string Number { get; set; }

        /// <summary>
        /// 上行码率
        /// </summary>
        public string Up { get; set; }

        /// <summary>
        /// 下行码率
        /// </summary>
        public string Down { get; set; }

        public string Lost { get; set; }

        public string Rtt { get; set; }

        public string Jitter { get; set; }

        public string CodecName { get; set; }

        public string Encoder { get; set; }

        public string Decoder { get; set; }

        public string Width { get; set; }

        public string Height { get; set; }

        public string SentFrame { get; set; }

        public string EncodeFrame { get; set; }

        public string ReceivedFrame { get; set; }

        public string DecodedFrame { get; set; }

        public string SendDelay { get; set; }

        public string Encodetime { get; set; }

        public string TotalTargetKbps { get; set; }

        public string MediaTargetKbps { get; set; }

        /// <summary>
        /// 网络连接方式，如"local-relay"
        /// </summary>
        public string Selectedpair { get; set; }

        public string MaxDecodeMs { get; set; }

        public string MaxRenderMs { get; set; }

        public string RtcpRtt { get; set; }
    }
}
