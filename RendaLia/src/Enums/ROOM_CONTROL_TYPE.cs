/*
 * Room control codes cover 0 to 23 with no gap across 24 members. CMD_ commands use 0–6 and ACT_
 * actions use 7–23. Hex and decimal literals are mixed, so 0x10 is 16 and 0x15 is 21. From 14
 * upward, each feature's ENABLE value is even and its DISABLE value is the next odd number.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum ROOM_CONTROL_TYPE
    {
        ROOM_CONTROL_ACT_COHOST_CANCEL = 8,
        ROOM_CONTROL_ACT_COHOST_SET = 7,
        ROOM_CONTROL_ACT_DISABLE_HOSTACCESSLOCK = 15,
        /// <summary>
        /// Equals 21, one above ENABLE_INOUTSOUND at 20.
        /// </summary>
        ROOM_CONTROL_ACT_DISABLE_INOUTSOUND = 0x15,
        ROOM_CONTROL_ACT_DISABLE_JOINLOCK = 0x11,
        ROOM_CONTROL_ACT_DISABLE_MIC = 0x13,
        ROOM_CONTROL_ACT_DISABLE_PSLOCK = 0x17,
        ROOM_CONTROL_ACT_ENABLE_HOSTACCESSLOCK = 14,
        ROOM_CONTROL_ACT_ENABLE_INOUTSOUND = 20,
        ROOM_CONTROL_ACT_ENABLE_JOINLOCK = 0x10,
        ROOM_CONTROL_ACT_ENABLE_MIC = 0x12,
        ROOM_CONTROL_ACT_ENABLE_PSLOCK = 0x16,
        ROOM_CONTROL_ACT_PRESENTER_CANCEL = 10,
        ROOM_CONTROL_ACT_PRESENTER_SET = 9,
        ROOM_CONTROL_ACT_WIN_MAX = 11,
        ROOM_CONTROL_ACT_WIN_MODE_GIRD = 12,
        ROOM_CONTROL_ACT_WIN_MODE_HOST = 13,
        /// <summary>
        /// CMD values put close before open, for example CLOSE_VIDEO 1 and OPEN_VIDEO 2.
        /// HostCommandEnum and MemberControlEnum put open first, so an integer cast between them
        /// swaps open and close.
        /// </summary>
        ROOM_CONTROL_CMD_CLOSE_MIC = 3,
        ROOM_CONTROL_CMD_CLOSE_SPEAKER = 5,
        ROOM_CONTROL_CMD_CLOSE_VIDEO = 1,
        ROOM_CONTROL_CMD_LEAVE_ROOM = 0,
        ROOM_CONTROL_CMD_OPEN_MIC = 4,
        ROOM_CONTROL_CMD_OPEN_SPEAKER = 6,
        ROOM_CONTROL_CMD_OPEN_VIDEO = 2
    }
}
