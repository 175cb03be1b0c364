// Stand-in for AForge.Video.DirectShow.dll (not served by any registry here): one frame format a
// capture device offers.
using System.Drawing;

namespace AForge.Video.DirectShow
{
    public class VideoCapabilities
    {
        public VideoCapabilities(Size frameSize)
        {
            FrameSize = frameSize;
        }

        public Size FrameSize { get; }
    }
}
