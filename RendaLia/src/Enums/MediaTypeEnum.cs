/*
 * Audio and video are swapped relative to MTALK_MEADIATYPE: here VIDEO 0, AUDIO 1.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum MediaTypeEnum
    {
        AUDIO = 1,
        DESKTOP = 3,
        STREAM = 2,
        VIDEO = 0
    }
}
