using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// 视频发送参数 (SetVideoSenderParam).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VideoSenderParam
    {
        public VIDEO_SENDER_STRATEGY sstrategy;
    };
}
