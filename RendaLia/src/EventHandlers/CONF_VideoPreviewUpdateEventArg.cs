/*
 * Event data that pairs an IntPtr buffer and its size with a width, a height and a number string.
 */
using System;

namespace RendaLia.EventHandlers
{
    //视频预览更新
    public class CONF_VideoPreviewUpdateEventArg : EventArgs
    {
        //数据
        public IntPtr Data_argb { get; set; }
        public int Size_argb { get; set; }

        public int Width { get; set; }
        public int Height { get; set; }

        //操作人
        public string Number { get; set; }
    };
}
