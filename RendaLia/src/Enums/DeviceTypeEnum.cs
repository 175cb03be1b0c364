/*
 * Unlike DEVICE_TYPE, SPEAKER is 1 and MICROPHONE 2, so an integer cast between them swaps those
 * two.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum DeviceTypeEnum
    {
        CAMERA = 0,
        MICROPHONE = 2,
        SPEAKER = 1
    }
}
