/*
 * SUBSCRIBER is 0 and so the default; PUBLISHER is 1.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum RoomMemberTypeEnum
    {
        PUBLISHER = 1,
        SUBSCRIBER = 0
    }
}
