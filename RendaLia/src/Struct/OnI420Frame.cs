using System;
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    /// <summary>
    /// The number string is marshalled as ANSI; the planes come as pointers to native memory.
    /// Both are valid only during the call.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    //视频I420格式回调
    public delegate void OnI420Frame(string number, IntPtr data_y, IntPtr data_u, IntPtr data_v, IntPtr data_a, int stride_y, int stride_u, int stride_v, int stride_a, int width, int height, bool remote, int rotation);
}
