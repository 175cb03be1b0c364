/*
 * Native cdecl callback that gives the user as a raw pointer.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnUserRemove(System.IntPtr user);
}
