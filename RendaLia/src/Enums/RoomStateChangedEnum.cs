/*
 * Room change kinds with implicit values from MemberJoin 0 to MemberShareChanged 10, so inserting
 * a member renumbers every later one.
 */
namespace RendaLia.Enums
{
   public enum RoomStateChangedEnum
    {
        MemberJoin,
        MemberLeave,
        HostChanged,
        JoinLockChanged,
        MuteChanged,
        MemberMicChanged,
        MemberSpeakerChanged,
        MemberCamChanged,
        CohostChanged,
        PresenterChanged,
        MemberShareChanged
    }
}
