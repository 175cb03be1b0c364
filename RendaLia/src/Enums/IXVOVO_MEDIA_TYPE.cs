namespace RendaLia.Enums
{
    /// <summary>
    /// 呼叫类型
    /// </summary>
    public enum IXVOVO_MEDIA_TYPE
    {
        /// <summary>
        /// Zero is audio, so a default-initialised value means an audio-only call.
        /// </summary>
        IXVOVO_MEDIA_AUDIO = 0, //语音模式
        IXVOVO_MEDIA_STREAM //视频模式
    };
}
