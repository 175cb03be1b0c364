namespace NorriNor.Models;

/// <summary>
/// 离开或 结束或主线转副窗口
/// </summary>
public enum ExitAction
{
    /// <summary>
    /// 取消
    /// </summary>
    Cancel,

    /// <summary>
    /// 挂断
    /// </summary>
    HangUp,

    /// <summary>
    /// 离开会议
    /// </summary>
    LeaveConference,

    /// <summary>
    /// 解散会议
    /// </summary>
    DissolveConference
}
