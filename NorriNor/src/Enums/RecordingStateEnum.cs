namespace NorriNor.Enums;

/// <summary>
/// 视频录制状态
/// </summary>
public enum RecordingStateEnum
{
    /// <summary>
    /// 未录制
    /// </summary>
    NotRecording,
    /// <summary>
    /// 正在录制
    /// </summary>
    Recording,
    /// <summary>
    /// 暂停录制
    /// </summary>
    Paused,
}
