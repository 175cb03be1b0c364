// Stand-in for AForge.Video.dll (not served by any registry here): the frame event that
// 007's VideoSettingView receives from a capture device. Written from its callers.
using System;
using System.Drawing;

namespace AForge.Video
{
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        /// <summary>
        /// The frame; it belongs to the device and is reused, so a receiver that keeps it clones it.
        /// </summary>
        public Bitmap Frame { get; }
    }
}
