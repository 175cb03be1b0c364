/*
 * Member controls use the same numbers as HostCommandEnum: leave 0, with open before close for
 * each device.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum MemberControlEnum
    {
        CloseMicrophone = 4,
        CloseSpeaker = 6,
        CloseVideo = 2,
        LeaveRoom = 0,
        OpenMicrophone = 3,
        OpenSpeaker = 5,
        OpenVideo = 1
    }
}
