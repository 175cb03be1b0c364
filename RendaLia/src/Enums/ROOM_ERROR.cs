/*
 * Room errors 0–9 with NONE at 0 and UNKNOWN last at 9. The numbering differs from
 * JoinRoomFailedReasonEnum: there 5 is roomNotExists, while here NOT_EXISTS is 3.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum ROOM_ERROR
    {
        ROOM_ERROR_BY_OTHER = 7,
        ROOM_ERROR_FULL = 5,
        ROOM_ERROR_JOIN_LOCK = 8,
        ROOM_ERROR_NONE = 0,
        ROOM_ERROR_NO_ACCESS = 1,
        ROOM_ERROR_NOT_EXISTS = 3,
        ROOM_ERROR_PASSWORD = 4,
        ROOM_ERROR_REJOIN = 6,
        ROOM_ERROR_SERVER_BUSY = 2,
        ROOM_ERROR_UNKNOWN = 9
    }
}
