namespace NorriNor.Enums
{
    /// <summary>
    /// SpeakerSelf and SpeakerOthers match the speaker values of OperationState.
    /// </summary>
    public enum SpeakerMode
    {
        Normal,      // 正常模式
        SpeakerSelf, // 演讲者模式
        SpeakerOthers // 演讲者模式
    }
}
