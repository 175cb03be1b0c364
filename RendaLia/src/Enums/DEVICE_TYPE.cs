/*
 * Implicit values follow declaration order: camera 0, microphone 1, speaker 2.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum DEVICE_TYPE
    {
        DEVICE_CAMERA,
        DEVICE_MICPHONE,
        DEVICE_SPEAKER
    }
}
