/*
 * Statistics media kind: audio is 0, video 1, and audio plus video 2.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum CALL_STATS_TYPE
    {
        CALL_STATS_AUDIO = 0,
        CALL_STATS_AUDIO_VIDEO = 2,
        CALL_STATS_VIDEO = 1
    }
}
