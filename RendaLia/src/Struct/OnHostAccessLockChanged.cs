/*
 * Native cdecl callback carrying the new host access lock flag as a BOOL.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OnHostAccessLockChanged(bool islock);
}
