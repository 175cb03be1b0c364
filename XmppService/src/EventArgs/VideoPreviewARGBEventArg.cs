using System;

namespace XmppService.EventArgs
{
    /// <summary>
    /// 视频通话Argb预览事件
    /// </summary>
    public class VideoPreviewARGBEventArg : System.EventArgs
    {
        /// <summary>
        /// 视频数据
        /// </summary>
        public IntPtr Data_argb
        {
            // Native pointer to the frame. It may be valid only during the handler, so copy it
            // before keeping it.
            get;
            set;
        }

        /// <summary>
        /// 数据总长度
        /// </summary>
        public int Size_argb
        {
            // For tightly packed 4-byte ARGB, Width 640 and Height 480 give 1,228,800 bytes.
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

        /// <summary>
        /// 时间戳
        /// </summary>
        public uint TimeStamp
        {
            get;
            set;
        }

        /// <summary>
        /// 号码
        /// </summary>
        public string Number
        {
            get;
            set;
        }

        /// <summary>
        /// Managed copy of the frame, kept apart from Data_argb.
        /// </summary>
        public Byte[] data { get; set; }
    }
}
