/*
 * Native cdecl callback passing configuration as a raw pointer that the handler reads itself.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnConfigInfo(System.IntPtr info);
}
