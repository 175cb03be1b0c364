/*
 * Native cdecl callback delivering an ARGB frame: raw pointers, the size, the dimensions and an
 * int remote flag.
 */
using System;
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    //视频ARGB格式的回调
    public delegate void OnArgbFrame(IntPtr number, IntPtr data_argb, int size_argbunsigned, int width, int height, int remote);
}
