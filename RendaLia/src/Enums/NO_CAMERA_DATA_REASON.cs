/*
 * Reasons 0–2 for missing camera data; NO_CAMERA_DEVICE is the default.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum NO_CAMERA_DATA_REASON
    {
        CAMERA_CAPTURE_FAILED = 2,
        CAMERA_OPEN_FAILED = 1,
        NO_CAMERA_DEVICE = 0
    }
}
