using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    /// <summary>
    /// One row of the call statistics (number and media type), shown while its values change.
    /// </summary>
    public class MemberState : ObservableObject
    {
        private string name;
        private string nickName;
        private int mediaType;
        private int index;
        private string bitStream;
        private string lossPackage;
        private string delayTime;
        private string jitter;
        private string codecName;
        private string codingMethod;
        private string decodingmode;
        private string resolution;
        private string frame;
        private string net;
        private string sentFrame;
        private string encodeFrame;
        private string receivedFrame;
        private string decodedFrame;
        private string sendDelay;
        private string encodetime;
        private string totalTargetKbps;
        private string mediaTargetKbps;
        private string maxDecodeMs;
        private string maxRenderMs;
        private string rtcpRtt;

        /// <summary>
        /// 号码
        /// </summary>
        public string Name { get { return name; } set { name = value; RaisePropertyChanged("Name"); } }

        public string NickName { get { return nickName; } set { nickName = value; RaisePropertyChanged("NickName"); } }

        /// <summary>
        /// 0 音频，1 视频
        /// </summary>
        public int MediaType { get { return mediaType; } set { mediaType = value; RaisePropertyChanged("MediaType"); } }

        public int Index { get { return index; } set { index = value; RaisePropertyChanged("Index"); } }

        /// <summary>
        /// 码率
        /// </summary>
        public string BitStream { get { return bitStream; } set { bitStream = value; RaisePropertyChanged("BitStream"); } }

        /// <summary>
        /// 丢包
        /// </summary>
        public string LossPackage { get { return lossPackage; } set { lossPackage = value; RaisePropertyChanged("LossPackage"); } }

        /// <summary>
        /// 延时
        /// </summary>
        public string DelayTime { get { return delayTime; } set { delayTime = value; RaisePropertyChanged("DelayTime"); } }

        public string Jitter { get { return jitter; } set { jitter = value; RaisePropertyChanged("Jitter"); } }

        public string CodecName { get { return codecName; } set { codecName = value; RaisePropertyChanged("CodecName"); } }

        /// <summary>
        /// 编码器
        /// </summary>
        public string CodingMethod { get { return codingMethod; } set { codingMethod = value; RaisePropertyChanged("CodingMethod"); } }

        /// <summary>
        /// 解码器
        /// </summary>
        public string Decodingmode { get { return decodingmode; } set { decodingmode = value; RaisePropertyChanged("Decodingmode"); } }

        /// <summary>
        /// 分辨率
        /// </summary>
        public string Resolution { get { return resolution; } set { resolution = value; RaisePropertyChanged("Resolution"); } }

        /// <summary>
        /// 帧率
        /// </summary>
        public string Frame { get { return frame; } set { frame = value; RaisePropertyChanged("Frame"); } }

        /// <summary>
        /// 网络连接方式
        /// </summary>
        public string Net { get { return net; } set { net = value; RaisePropertyChanged("Net"); } }

        public string SentFrame { get { return sentFrame; } set { sentFrame = value; RaisePropertyChanged("SentFrame"); } }

        public string EncodeFrame { get { return encodeFrame; } set { encodeFrame = value; RaisePropertyChanged("EncodeFrame"); } }

        public string ReceivedFrame { get { return receivedFrame; } set { receivedFrame = value; RaisePropertyChanged("ReceivedFrame"); } }

        public string DecodedFrame { get { return decodedFrame; } set { decodedFrame = value; RaisePropertyChanged("DecodedFrame"); } }

        public string SendDelay { get { return sendDelay; } set { sendDelay = value; RaisePropertyChanged("SendDelay"); } }

        public string Encodetime { get { return encodetime; } set { encodetime = value; RaisePropertyChanged("Encodetime"); } }

        public string TotalTargetKbps { get { return totalTargetKbps; } set { totalTargetKbps = value; RaisePropertyChanged("TotalTargetKbps"); } }

        public string MediaTargetKbps { get { return mediaTargetKbps; } set { mediaTargetKbps = value; RaisePropertyChanged("MediaTargetKbps"); } }

        public string MaxDecodeMs { get { return maxDecodeMs; } set { maxDecodeMs = value; RaisePropertyChanged("MaxDecodeMs"); } }

        public string MaxRenderMs { get { return maxRenderMs; } set { maxRenderMs = value; RaisePropertyChanged("MaxRenderMs"); } }

        public string RtcpRtt { get { return rtcpRtt; } set { rtcpRtt = value; RaisePropertyChanged("RtcpRtt"); } }
    }
}
