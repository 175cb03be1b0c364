/*
 * Room change kinds using each value 0–12 once. None is 0, so an unset field means no change.
 * Members are declared in neither alphabetical nor numeric order, so a cast depends only on the
 * explicit numbers.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum RoomInfoChangedTypeEnum
    {
        Answer_Join_Room = 1,
        Chang_Room_ChHostChanged = 12,
        Chang_Room_HostAccessLock = 6,
        Chang_Room_InOutSound = 9,
        Chang_Room_JoinLock = 7,
        Chang_Room_Mic = 8,
        Chang_Room_MaxWin = 10,
        Chang_Room_Mode = 4,
        Chang_Room_PsLock = 11,
        Chang_Win_Hide = 5,
        Chang_Room_Host = 3,
        Leave_Room = 2,
        None = 0
    }
}
