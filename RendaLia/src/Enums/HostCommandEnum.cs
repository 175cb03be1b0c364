/*
 * Host commands 0–6: leave is 0, then open and close pairs for camera (1, 2), microphone (3, 4)
 * and speaker (5, 6).
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum HostCommandEnum
    {
        RequestCloseCam = 2,
        RequestCloseMic = 4,
        RequestCloseSpeaker = 6,
        RequestLeaveRoom = 0,
        RequestOpenCam = 1,
        RequestOpenMic = 3,
        RequestOpenSpeaker = 5
    }
}
