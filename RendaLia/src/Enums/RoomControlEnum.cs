/*
 * Room controls using each value 0–12 once, with ResetHost at 0. Paired actions sit on adjacent
 * numbers, such as EnableJoinLock 3 and DisEnableJoinLock 4. This numbering does not line up with
 * ROOM_CONTROL_TYPE.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum RoomControlEnum
    {
        CancelCoHost = 10,
        CancelPresenter = 12,
        DisEnableHostAccessLock = 2,
        DisEnableJoinLock = 4,
        DisEnablePsLock = 8,
        EnableHostAccessLock = 1,
        EnableJoinLock = 3,
        EnablePsLock = 7,
        MuteAll = 5,
        ResetHost = 0,
        SetCoHost = 9,
        SetPresenter = 11,
        UnmuteAll = 6
    }
}
