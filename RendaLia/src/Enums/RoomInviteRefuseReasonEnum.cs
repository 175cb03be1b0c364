/*
 * REFUSE 0 and TIMEOUT 1, the reverse of INVITEE_REMOVE_TYPE's numbering.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum RoomInviteRefuseReasonEnum
    {
        REFUSE,
        TIMEOUT
    }
}
