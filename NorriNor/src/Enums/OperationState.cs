namespace NorriNor.Enums
{
    /// <summary>
    /// The meeting's current layout state, covering speaker and sharing modes.
    /// </summary>
    public enum OperationState
    {
        NormalMeeting,       // 正常会议状态
        SpeakerSelf,        // 演讲者-自己
        SpeakerOthers,      // 演讲者-他人
        ScreenSharing,  // 屏幕共享
        WhiteboardSharing  // 白板共享
    }
}
