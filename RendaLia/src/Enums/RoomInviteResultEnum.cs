/*
 * Invite results 0–2; SUCCESS is 0 and so the default.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum RoomInviteResultEnum
    {
        ROOM_USER_FULL = 1,
        SUCCESS = 0,
        UNKNOW_ERROR = 2
    }
}
