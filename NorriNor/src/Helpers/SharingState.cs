namespace NorriNor.Helpers;

/// <summary>
/// Lifecycle of a sharing session, including failure and disconnection.
/// </summary>
public enum SharingState
{
    None,        // 空闲状态，没有共享
    Starting,   // 正在启动共享
    Sharing,   // 共享中
    Stopping, // 正在停止共享
    Failed,  // 启动失败
    Disconnected // 连接断开
}
