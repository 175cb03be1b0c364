/*
 * Native cdecl callback with a raw user pointer and a BOOL exist flag.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnUserAdd(System.IntPtr user, bool exist);
}
