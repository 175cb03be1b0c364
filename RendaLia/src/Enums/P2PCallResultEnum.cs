/*
 * Peer call results 0–7 with NOT_EXIST at 0, so an unset value reads as NOT_EXIST.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum P2PCallResultEnum
    {
        ANSWER = 5,
        CALLING = 2,
        IN_ROOM = 6,
        NOT_EXIST = 0,
        OFFLINE = 1,
        REJECT = 4,
        UPGRADE = 3,
        Version_ToLow = 7
    }
}
