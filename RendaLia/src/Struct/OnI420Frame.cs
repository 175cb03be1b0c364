using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    /// <summary>
    /// Strings in native calling-convention callbacks are marshalled as ANSI by default and are
    /// valid only during the call.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    //视频I420格式回调
    public delegate void OnI420Frame(string number, string data_y, string data_u, string data_v, string data_a, int stride_y, int stride_u, int stride_v, int stride_a, int width, int height, bool remote, int rotation);
}
