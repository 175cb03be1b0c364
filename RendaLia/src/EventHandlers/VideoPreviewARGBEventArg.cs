/*
 * Passes an ARGB preview frame as a raw IntPtr with its size, width, height and Number.
 */
using System;

namespace RendaLia.EventHandlers
{
    public class VideoPreviewARGBEventArg : EventArgs
    {
        public IntPtr Data_argb { get; set; }
        public int Size_argb { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string Number { get; set; }
    }
}
