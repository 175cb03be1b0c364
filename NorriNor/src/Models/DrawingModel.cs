/*
 * Shared static slots for the local and remote frames, their drawing targets and one bool flag
 * each; the draw targets start null and both flags start false.
 */
using NorriNor.Models.VideoManager;
using NorriNor.Services;

namespace NorriNor.Models
{
    public class DrawingModel
    {
        public static FrameModel _localFrameModel = new FrameModel();
        public static FrameModel _remoteFrameModel = new FrameModel();
        public static IVideoManagerServiceDrawFrame _localDrawFrame;
        public static IVideoManagerServiceDrawFrame _remoteDrawFrame;
        public static bool _drawLocalFrameLock = false;
        public static bool _drawRemoteFrameLock = false;
    }
}
