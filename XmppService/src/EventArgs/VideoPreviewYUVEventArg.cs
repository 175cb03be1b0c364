using System;

namespace XmppService.EventArgs
{
    /// <summary>
    /// 视频通话YUV预览事件
    /// </summary>
    public class VideoPreviewYUVEventArg : System.EventArgs
    {
        /// <summary>
        /// 号码
        /// </summary>
        public IntPtr Number
        {
            // The number is passed as a native pointer, not a string.
            get;
            set;
        }
        /// <summary>
        /// 视频数据
        /// </summary>
        public IntPtr Data_Y
        {
            // Plane pointers. Byte (r, c) of Y is at Data_Y + r*Stride_Y + c, e.g. row 2 with
            // stride 1280 starts at offset 2560.
            get;
            set;
        }

        /// <summary>
        /// 视频数据
        /// </summary>
        public IntPtr Data_U
        {
            get;
            set;
        }

        /// <summary>
        /// 视频数据
        /// </summary>
        public IntPtr Data_V
        {
            get;
            set;
        }

        /// <summary>
        /// 视频数据
        /// </summary>
        public IntPtr Data_A
        {
            get;
            set;
        }

        /// <summary>
        /// Y分量行跨度
        /// </summary>
        public int Stride_Y
        {
            // A stride may be larger than the width because of row padding, so walk rows by stride
            // and not by width.
            get;
            set;
        }

        /// <summary>
        /// U分量行跨度
        /// </summary>
        public int Stride_U
        {
            get;
            set;
        }

        /// <summary>
        /// V分量行跨度
        /// </summary>
        public int Stride_V
        {
            get;
            set;
        }

        /// <summary>
        /// A分量行跨度
        /// </summary>
        public int Stride_A
        {
            get;
            set;
        }

        /// <summary>
        /// 视频宽度
        /// </summary>
        public int Width
        {
            get;
            set;
        }

        /// <summary>
        /// 视频高度
        /// </summary>
        public int Height
        {
            get;
            set;
        }
    }
}
