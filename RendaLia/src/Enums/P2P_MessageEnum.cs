/*
 * Peer message kinds 0–5; Incoming is 0 and so the default.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum P2P_MessageEnum
    {
        Answer = 1,
        DeviceChange = 3,
        Hungup = 2,
        Incoming = 0,
        IncomingAcceptByOther = 5,
        ScreenChange = 4
    }
}
