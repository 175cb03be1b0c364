/*
 * Join failure reasons 0–8 with unknown_error at 0. The numbering differs from ROOM_ERROR, so an
 * integer cast between the two shifts meanings.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum JoinRoomFailedReasonEnum
    {
        acceptByOther = 7,
        doubleConfere = 6,
        joinLock = 8,
        kms_busy = 1,
        kms_connerror = 2,
        password_error = 3,
        roomNotExists = 5,
        roomUserFull = 4,
        unknown_error = 0
    }
}
