namespace XmppService.Model.Conference
{
    /// <summary>
    /// SRS play command for one member. isPlay true starts playback, false stops it.
    /// </summary>
    public class RecvSRSPlayModel
    {
        /// <summary>
        /// 被操作的与会成员号码
        /// </summary>
        public string number { get; set; }

        /// <summary>
        /// 被操作的与会成员是否被静音  
        /// </summary>
        public bool isCloseMic { get; set; }

        /// <summary>
        /// 被操作的与会成员是否被关闭摄像头  
        /// </summary>
        public bool isCloseVideo { get; set; }

        /// <summary>
        /// true:播放false：取消播放
        /// </summary>
        public bool isPlay { get; set; }

        /// <summary>
        ///   SRS_PLAY
        /// </summary>
        public string stType { get; set; }
        /// <summary>
        /// Stream property type is defined elsewhere. May be null when absent.
        /// </summary>
        public vStreamProperty[] vstreamProperty { get; set; }
    }
}
