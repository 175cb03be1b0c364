/*
 * Media kinds 0–3: audio 0, video 1, stream 2, screen 3.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum MTALK_MEADIATYPE
    {
        MTALK_MEDIA_AUDIO = 0,
        MTALK_MEDIA_SCREEN = 3,
        MTALK_MEDIA_STREAM = 2,
        MTALK_MEDIA_VIDEO = 1
    }
}
