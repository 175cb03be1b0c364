namespace NorriNor.Models
{
    /// <summary>
    /// The meeting screen's preview state (VideoViewModel.VideoPreviewInfo). Its members are used
    /// only by the older MemberListInfoModel, which is not built.
    /// </summary>
    public class VideoPreviewInfoModel
    {
    }
}
