/*
 * TIMEOUT is 0 and REFUSE 1, the reverse of RoomInviteRefuseReasonEnum.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum INVITEE_REMOVE_TYPE
    {
        INVITEE_REMOVE_REFUSE = 1,
        INVITEE_REMOVE_TIMEOUT = 0
    }
}
