namespace NorriNor.Enums
{
    /// <summary>
    /// 通话页面 视频界面 右侧 视频流和音量图切换
    /// </summary>
    public enum VideoStyleEnum
    {
        /// <summary>
        /// Layout choices for the video and volume area on the call page.
        /// </summary>
        Tiled,
        Main,
        SizeChart,
        Avatar
    }
}
