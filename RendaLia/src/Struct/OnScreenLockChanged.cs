/*
 * Native cdecl callback carrying the new screen-lock flag as a BOOL.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnScreenLockChanged(bool islock);
}
