namespace NorriNor.Enums.MainView;

/// <summary>
/// 通话记录 接听事件 和 呼出 
/// </summary>
public enum CallRecordMethod
{
    /// <summary>
    /// 来电 接听
    /// </summary>
    Call_In,

    /// <summary>
    /// 呼出 拨打
    /// </summary>
    Call_Out,

    /// <summary>
    /// 未接来电
    /// </summary>
    Call_Unanswered
}

/// <summary>
/// 通话记录 点对点 或者 会议 
/// </summary>
public enum CallRecordType
{
    P2P,
    Meeting
}

/// <summary>
/// CALLING is 0; INCOMING follows as 1.
/// </summary>
public enum IXVOVO_CALL_TYPE2
{
    /// <summary>
    /// 0新呼叫，会议Id为空
    /// </summary>
    CALLING = 0,

    /// <summary>
    ///  1新加入会议，会议Id不为空
    /// </summary>
    INCOMING,
}

/// <summary>
/// Today is 0 and Tomorrow is 1, so the values can be used as day offsets.
/// </summary>
public enum WeekType
{
    Today = 0,
    Tomorrow,
}
