/*
 * Carries the reason for a camera error as a CameraErrEnum value.
 */
using CallService.Enum;

namespace CallService.EventArgs
{
    public class CameraErrEventArg : System.EventArgs
    {
        public CameraErrEnum Reason { get; set; }
    }
}
