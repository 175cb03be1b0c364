/*
 * Invitee statuses 0–7 with notExists at 0, so an unset status reads as not existing.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum RoomInviteeStatusEnum
    {
        call = 6,
        confere = 3,
        free = 1,
        notExists = 0,
        offline = 5,
        p2p = 2,
        roomfull = 7,
        upgrade = 4
    }
}
