/*
 * Declares three choices, Audio, Video and All, numbered 0 to 2.
 */
namespace CallService.Model
{
    public enum AudioVideoEnableType
    {
        Audio,
        Video,
        All
    }
}
