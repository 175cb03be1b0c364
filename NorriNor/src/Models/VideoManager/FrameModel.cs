using System;
using System.Windows;
using System.Windows.Media;

namespace NorriNor.Models.VideoManager
{
    /// <summary>
    /// The drawing state of one video picture (VideoDrawService, VideoManagerServiceDrawFrameBGRA32):
    /// the bitmap shown, the native buffer a frame is copied into, and the frame size.
    /// </summary>
    public class FrameModel
    {
        /// <summary>
        /// 显示的画面（Bgra32的WriteableBitmap）
        /// </summary>
        public ImageSource _videoFrame;

        /// <summary>
        /// 帧数据的本地缓冲区
        /// </summary>
        public IntPtr _tempImageMemory = IntPtr.Zero;

        public byte[] _data;

        public Int32Rect _rect;

        /// <summary>
        /// 每行字节数
        /// </summary>
        public int _widthStep;

        public Size _currentSize = Size.Empty;

        /// <summary>
        /// 上次初始化的尺寸，与当前帧不同时重新初始化
        /// </summary>
        public Size _lastSize = Size.Empty;
    }
}
