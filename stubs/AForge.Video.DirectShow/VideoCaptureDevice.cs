// Stand-in for AForge.Video.DirectShow.dll (not served by any registry here): a camera opened by
// moniker. A device stand-in: there is no camera behind it, so it offers no format, never runs and
// never raises NewFrame.
using AForge.Video;

namespace AForge.Video.DirectShow
{
    public class VideoCaptureDevice
    {
        public VideoCaptureDevice(string deviceMoniker)
        {
        }

        /// <summary>
        /// Frame formats of the device: none, as there is no device.
        /// </summary>
        public VideoCapabilities[] VideoCapabilities { get; } = new VideoCapabilities[0];

        public VideoCapabilities VideoResolution { get; set; }

        /// <summary>
        /// Always false: there is no device to run.
        /// </summary>
        public bool IsRunning
        {
            get { return false; }
        }

        public event NewFrameEventHandler NewFrame
        {
            add { }
            remove { }
        }

        /// <summary>
        /// There is no device to start, so the device stays stopped.
        /// </summary>
        public void Start()
        {
        }

        public void Stop()
        {
        }
    }
}
