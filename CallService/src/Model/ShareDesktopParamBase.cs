/*
 * Declares enums for the video codec, the resolution mode and the screen capture API, each
 * starting at zero.
 */
namespace CallService.Model
{
    public enum VideoCodecType : int
    {
        Intel = 0,
        /// <summary>
        /// Implicit values follow Intel's 0: X264 is 1, X264_165 is 2 and X264_CRF is 3.
        /// </summary>
        X264,
        X264_165,
        X264_CRF
    }
    public enum ResolutionModeType
    {
        FixedResolution = 0,         //固定分辨率
        LimitResolution = 1          //适中分辨率，限制最大张图
    }
    public enum ScreenApiType
    {
        GDI = 0,//GDI截图
        DirectX//DirectX截图
    }
}
