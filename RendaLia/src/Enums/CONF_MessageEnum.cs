/*
 * Conference message kinds using each value 0–7 once; JoinroomResult is 0 and so the default.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum CONF_MessageEnum
    {
        ConfCallIncoming = 3,
        HostCommand = 4,
        IncomingAcceptByOther = 6,
        InviteResult = 2,
        JoinroomResult = 0,
        RoomClosed = 7,
        RoomStateChange = 1,
        ShareScreenResult = 5
    }
}
